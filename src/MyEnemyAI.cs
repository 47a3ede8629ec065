/*
 * Handles the health and death of one enemy or civilian. Start looks up the generator and game
 * manager by object name and sets health to 100, or 300 for objects tagged "Boss". EnemyDamage
 * makes a civilian hit fail the level. For others it applies damage only while HERO[1] attacks or
 * shoots, scales the health bar and points nearby agents at the hero. DieEnemy then disables the
 * weapon and colliders, plays the death animation, reports the kill, drops money after 4 s and
 * destroys the object after 6 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MyEnemyAI : MonoBehaviour {


    /// <summary>
    /// Full health. The bar scale in EnemyDamage divides by it.
    /// </summary>
    private float maxhealth = 100;

    public GameObject bloodParticle;

    public GameObject forearm;
    public bool isDead;
    public NavMeshAgent nma;

    Animator animator;

    /// <summary>
    /// GP and GM are found in Start by object name; if "EnemyGenerator" or "GameManager" is absent,
    /// GetComponent on null throws.
    /// </summary>
    Generate_Prisoner GP;

    MyGameManager GM;

    public float CurrentHealth;

    public GameObject HealthBar;

    public bool CanHit;

    public GameObject Money;

    public GameObject moneyParticle;

    

    void Start()
    {
        GP = GameObject.Find("EnemyGenerator").GetComponent<Generate_Prisoner>();
        GM = GameObject.Find("GameManager").GetComponent<MyGameManager>();

        CanHit = true;

        CurrentHealth = maxhealth;
        animator = GetComponent<Animator>();

        nma = GetComponent<NavMeshAgent>();

        // Bosses start at 300, which is their full health bar.
        if (tag == "Boss")
        {
            print("Boss Aagayaa!");
            CurrentHealth = maxhealth = 300;
        }
    }

    public void EnemyDamage(float Damage)
    {
        // Returns before health changes, so a civilian never dies through this method; any hit
        // ends the level.
        if (tag == "Civillian")
        {
            print("Civilian ko maar dia");
            GM.UIM.ShowLevelFail();

            return;
        }


        


        if (!isDead && CurrentHealth > 0)
        {
            // Hits that arrive while the hero is neither attacking nor shooting leave health
            // unchanged.
            if (GM.HERO[1].GetComponent<TPSA_PlayerController>().IsAttacking || GM.HERO[1].GetComponent<TPSA_PlayerController>().IsShooting)
            {
                print("Enemy Damage Called!");
                animator.SetTrigger("GetHit");
                CurrentHealth -= Damage;

                // The Y scale is the fraction of health left. For example, a boss at 300 hit for
                // 30 has 270/300 = 0.9.
                HealthBar.transform.localScale = new Vector3(1, CurrentHealth / maxhealth, 1);

                // A normal enemy hit from 100 for 25 reaches 75 and starts chasing. A boss at 270
                // does not chase until it drops below 100.
                if (CurrentHealth < 100 && CurrentHealth > 10)
                {
                    if (GetComponent<NavAgentMove>())
                    {
                        GetComponent<NavAgentMove>().FollowObject = GM.HERO[1];
                    }

                    SetEnemyTarget();
                }
            }
            

        }





        // Checked outside the damage branch. For example, health 5 hit for 10 gives -5, which is
        // below 1, so the enemy dies; the isDead guard in DieEnemy stops a repeat.
        if (CurrentHealth < 1)
        {
            DieEnemy();
            print("Enemy Died" + CurrentHealth);
        }




    }

    public void DieEnemy()
    {
        // The isDead guard makes repeated calls harmless, so EnemyKillCount runs once per enemy.
        if (!isDead)
        {
            HealthBar.transform.parent.gameObject.SetActive(false);
            isDead = true;

            print("Enemy Dead");

            forearm.SetActive(false);

            if (forearm.GetComponent<SphereCollider>())
            {
                forearm.GetComponent<SphereCollider>().enabled = false;
            }

            if (forearm.GetComponent<BoxCollider>())
            {
                forearm.GetComponent<BoxCollider>().enabled = false;
            }

            if (forearm.GetComponent<WeaponHit>())
            {
                forearm.GetComponent<WeaponHit>().enabled = false;
            }
            GetComponent<NavMeshAgent>().speed = 0;


            GetComponent<CapsuleCollider>().enabled = false;

            if (GetComponent<bl_MiniMapItem>())
            {
                GetComponent<bl_MiniMapItem>().DestroyItem(true);
                print("Destroyed minimap item civillian");
            }

            animator.SetBool("Dead", true);
            animator.SetBool("PersonDead", true);

            GP.EnemyKillCount();



            // The money coroutine fires at 4 s, before this destroy at 6 s. Unparenting Money lets
            // it outlive the enemy.
            Destroy(this.gameObject, 6);

            print("Enemy Died");

            StartCoroutine(setMoney());
        }
    }

    IEnumerator setMoney()
    {
        yield return new WaitForSeconds(4f);
        if (Money)
        {
            Money.SetActive(true);
            Money.transform.parent = null;

            GameObject mp = Instantiate(moneyParticle, Money.transform.position, Money.transform.rotation);
            mp.transform.parent = Money.transform;
        }
       
    }

    /// <summary>
    /// Every NavAgentMove in the scene within 15 units of the hero gets the hero as its
    /// FollowObject; agents farther away keep their target.
    /// </summary>
    public void SetEnemyTarget()
    {
        NavAgentMove[] agents = FindObjectsOfType<NavAgentMove>();
        foreach (NavAgentMove agent in agents)
        {
            float distance = Vector3.Distance(GM.HERO[1].transform.position, agent.transform.position);
            if (distance < 15)
            {
                agent.FollowObject = GM.HERO[1];
            }
            print("Distance:  " + distance);

        }
    }

}
