/*
 * Drives an enemy that patrols back and forth between two waypoints and fires bursts of bullets at
 * the player. Start finds the player through the game manager, sets both waypoints to a fixed
 * height, detaches them, and sends the NavMeshAgent to the first one. Each frame, Update raycasts
 * toward the player to set inRange. When the enemy is not already shooting and reaches its current
 * waypoint, Update starts a StartShooting burst, switches temp to the other waypoint and stops the
 * agent. The Shooting flag is cleared only at the end of a burst, so a second burst cannot overlap
 * the first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class EnemyBaseFight : MonoBehaviour {

    #region Variables
    public NavMeshAgent nma;
    Animator animator;
    /// <summary>
    /// Exactly two waypoints are used, at indices 0 and 1; temp holds the index of the one the
    /// agent is heading to.
    /// </summary>
    public GameObject[] walkPos;
    public int temp;
    float dist;
    public bool SneakAndShoot, RunAndShoot;
    GameObject Player;
    public Transform Origin;
    public GameObject Bullet;
    MyEnemyAI EAI;
    public bool Shooting;
    MyGameManager GM;
    bool inRange;
    #endregion

    #region Unity Regular Methods
    void Update()
    {
        // The ray reaches up to 100 units; if it hits nothing, inRange keeps its previous value.
        Vector3 Dir = Player.transform.position - transform.position;
        RaycastHit hit;
        if (!Player.GetComponent<TPSA_PlayerController>().IsDead)
        {
            if (Physics.Raycast(Origin.position, Dir, out hit, 100))
            {
                Debug.DrawRay(Origin.position, Dir);
                if (hit.transform.tag == "MyPlayer")
                {
                    inRange = true;
                }
                else
                {
                    inRange = false;
                }
                // While AxisY is zero or less the enemy stands and turns to face the player; while
                // walking, inRange is forced true whatever the ray hit.
                if (animator.GetFloat("AxisY") <= 0)
                {
                    transform.LookAt(Player.transform);
                }
                else
                {
                    inRange = true;
                }
            }
        }


        // A destroyed waypoint compares as null in Unity, so dist stops updating after the death
        // cleanup below.
        if (walkPos[temp])
        {
            dist = Vector3.Distance(transform.position, walkPos[temp].transform.position);
        }





        if (!Shooting && inRange)
        {
            // Every frame outside a burst restores walking speed, undoing the zero speed set when
            // the last burst began.
            nma.speed = 3.0f;
            animator.SetFloat("AxisY", 1f);
            // Example: with stoppingDistance 2 and dist 1.5 while heading to waypoint 0, a burst
            // starts and waypoint 1 becomes the next target.
            if (dist < nma.stoppingDistance && temp == 0 && !EAI.isDead)
            {
                Shooting = true;
                StartCoroutine(StartShooting());
                temp = 1;
                nma.SetDestination(walkPos[temp].transform.position);
                nma.speed = 0;
                print("Enter 0");
                animator.SetFloat("AxisY", 0);
            }
            else if (dist < nma.stoppingDistance && temp == 1 && !EAI.isDead)
            {
                StartCoroutine(StartShooting());
                Shooting = true;
                print("Enter 0");

                nma.speed = 0;
                temp = 0;
                animator.SetFloat("AxisY", 0);
                nma.SetDestination(walkPos[temp].transform.position);
            }
        }

        // Once either side is dead, the waypoints are destroyed and the agent disabled, so no
        // further patrol leg or burst can start.
        if (EAI.isDead || Player.GetComponent<TPSA_PlayerController>().IsDead)
        {
            Destroy(walkPos[0]);
            Destroy(walkPos[1]);
            nma.enabled = false;
            inRange = false;
            animator.SetBool("Attack1", false);
        }
    }
    void Start()
    {
        GM = GameObject.Find("GameManager").GetComponent<MyGameManager>();
        Player = GM.HERO[1];
        nma = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        EAI = GetComponent<MyEnemyAI>();
        print("ghhghg  " + walkPos[0].name);
        if (GM.CurrentLevel == 6)
        {
            // Waypoint height is set to 0 on level 6 and to -4 on every other level.
            walkPos[0].transform.position =new Vector3 (walkPos[0].transform.position.x, 0, walkPos[0].transform.position.z);
            walkPos[1].transform.position = new Vector3(walkPos[1].transform.position.x, 0, walkPos[1].transform.position.z);
        }
        else
        {
            walkPos[0].transform.position = new Vector3(walkPos[0].transform.position.x, -4, walkPos[0].transform.position.z);
            walkPos[1].transform.position = new Vector3(walkPos[1].transform.position.x, -4, walkPos[1].transform.position.z);
        }
        
        // Detaching keeps the waypoints fixed in the world instead of moving along with this
        // enemy.
        walkPos[0].transform.parent = null;
        walkPos[1].transform.parent = null;
        nma.destination = walkPos[0].transform.position;
        temp = 0;
    }
    #endregion

    #region Start Shooting
    IEnumerator StartShooting()
    {
        Shooting = true;
        yield return new WaitForSeconds(1f);  
        animator.SetBool("Attack1", true);
        yield return new WaitForSeconds(0.4f);
        // The counter steps by 2 up to 16, giving 8 bullets 0.2 seconds apart; with the
        // surrounding waits, one burst lasts 5 seconds.
        for (int i = 0; i < 16;)
        {
            Instantiate(Bullet,Origin.position,Origin.rotation);
            yield return new WaitForSeconds(0.2f);
            i = i + 2;
        }
        yield return new WaitForSeconds(2f);
        animator.SetBool("Attack1", false);
        Shooting = false;
    }
    #endregion
}
