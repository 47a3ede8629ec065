using UnityEngine;
using System.Collections;
using UnityEngine.AI;

namespace CompleteProject
{
    /// <summary>
    /// Drives one enemy's ranged attack: a trigger around it marks the player in or out of range,
    /// and a once-a-second loop fires while they stay in range.
    /// </summary>
    public class EnemyShootingAttack : MonoBehaviour
    {
        public Animator anim;

        private GameObject player;                  // Reference to the player GameObject.

        PlayerHealth playerHealth;
        // Reference to the player's health.

        bool playerInRange;
        float timer;                                // Timer for counting up to the next attack.

        public float timeBetweenAttacks = 0.5f;     // The time in seconds between each attack.
        public int attackDamage = 10;               // The amount of health taken away per attack.

        public EnemyShooting EnemyShoots;

        MyEnemyAI MEA;

        MyGameManager GM;

        public GameObject Gun;

        void Awake()
        {
            // Setting up the references.
            player = GameObject.FindGameObjectWithTag("MyPlayer");
            playerHealth = player.GetComponent<PlayerHealth>();
            anim = transform.root.GetComponent<Animator>();
            // EnemyShoots must be assigned in the inspector before Awake, since it is read here to
            // fetch the EnemyShooting component.
            EnemyShoots = EnemyShoots.GetComponent<EnemyShooting>();
                     
            // AxisY 1 is the walking state; entering range sets it to 0 so the enemy stands and
            // aims.
            anim.SetFloat("AxisY", 1);
            MEA = transform.root.GetComponent<MyEnemyAI>();
            StartCoroutine(MyFixedUpdate());
            // GM stays null when no object named GameManager is in the scene.
            if (GameObject.Find("GameManager"))
            {
                GM = GameObject.Find("GameManager").GetComponent<MyGameManager>();
            }
        }
        /// <summary>
        /// The renderer changes 0.8 s after the Pistol flag, so the gun appears and disappears
        /// later than the animation switch.
        /// </summary>
        IEnumerator setGun(bool isActive)
        {
            yield return new WaitForSeconds(0.8f);
            Gun.GetComponent<MeshRenderer>().enabled = isActive;
        }

        void OnTriggerEnter(Collider other)
        {
            // If the entering collider is the player...

            print("Trigger Enter tag : " + other.tag);
            if (other.gameObject.tag == "MyPlayer" && playerHealth.CurrentHealth > -3)
            {
                print("Player in Range!");
                anim.SetFloat("AxisY", 0);
                anim.SetBool("Pistol", true);
                StartCoroutine(setGun(true));
                // A stopping distance of 8 holds the enemy back while shooting; leaving range
                // resets it to 0 so it closes in again.
                transform.root.GetComponent<NavMeshAgent>().stoppingDistance = 8f;
                playerInRange = true;
            }
        }

        void OnTriggerExit(Collider other)
        {
            // If the exiting collider is the player...

            if (other.gameObject.tag == "MyPlayer")
            {
                print("Player not in Range!");
                anim.SetBool("Pistol", false);
                StartCoroutine(setGun(false));
                playerInRange = false;
                transform.root.GetComponent<NavMeshAgent>().stoppingDistance = 0;
                anim.SetFloat("AxisY", 1);
            }
        }

        IEnumerator ShootPlayer()
        {
            yield return new WaitForSeconds(1.8f);
            if (playerInRange)
            {
                EnemyShoots.EnemyShoot();
            }
        }

        /// <summary>
        /// Each pass waits one second and then starts a fresh copy of itself, so this runs for the
        /// object's whole life. The timer grows by 1 per pass, so with timeBetweenAttacks at 0.5
        /// every in-range pass can attack.
        /// </summary>
        IEnumerator MyFixedUpdate()
        {
            yield return new WaitForSeconds(1);
            print("Player is in Range:  " + playerInRange);

            if(!playerInRange)
            {
                print("Player not in Range");
            }
            
            // Add the second waited above to the timer.
            timer += 1f;

            // If the timer exceeds the time between attacks, the player is in range and this enemy is alive, ATTACK!!!
            if (timer >= timeBetweenAttacks && playerInRange && playerHealth.CurrentHealth > -3 && MEA.CurrentHealth > 1 && !GM.CarActivated)
            {
                // The shot lands 1.8 s later and checks only playerInRange again, not the health
                // or car conditions.
                StartCoroutine(ShootPlayer());
                print("Enemy Shooting Starts");
                Attack();
            }

            StartCoroutine(MyFixedUpdate());
        }

        void Attack()
        {
            // Reset the timer.
            timer = 0f;
        }
    }
}
