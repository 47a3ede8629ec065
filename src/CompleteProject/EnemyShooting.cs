using System;
using Object = UnityEngine.Object;

using UnityEngine;

namespace CompleteProject
{
    public class EnemyShooting : MonoBehaviour
    {
        public int damagePerShot = 20;                  // The damage inflicted by each bullet.
        public float timeBetweenBullets = 0.15f;        // The time between each shot.
        public float range = 100f;
        public GameObject Player;
		float timer;                                    // A timer to determine when to fire.
		Ray shootRay = new Ray ();                                    // A ray from the gun end forwards.
		RaycastHit shootHit;								// A raycast hit to get information about what was hit.
		int shootableMask;                              // A layer mask so the raycast only hits things on the player layer.
		ParticleSystem gunParticles;                    // Reference to the particle system.
		LineRenderer gunLine;                           // Reference to the line renderer.
		AudioSource gunAudio;                           // Reference to the audio source.
		public Light faceLight;                                // Reference to the light component.
		float effectsDisplayTime = 0.2f;  
		public GameObject ShootingOrigin;
		Vector3 Playerpos;

		void Awake ()
		{
			// Create a layer mask for the Player layer.
			shootableMask = LayerMask.GetMask ("Player");

			// Set up the references.
			gunParticles = GetComponent<ParticleSystem> ();
			gunLine = GetComponent <LineRenderer> ();
			gunAudio = GetComponent<AudioSource> ();
			// A MyPlayer-tagged object must exist by Awake, since Update reads Player before any
			// check.
			Player = GameObject.FindGameObjectWithTag ("MyPlayer");
		}


		void Update ()
		{
			Playerpos = Player.transform.position;
			// Aim the line end 3 units above the player's pivot.
			Playerpos.y += 3;
			gunLine.SetPosition(1, Playerpos);
			// Turning and the timer only advance while a MyPlayer-tagged object exists.
			if (GameObject.FindGameObjectWithTag ("MyPlayer")) {
				transform.root.LookAt (Player.transform);
				timer += Time.deltaTime;
			}
			// Effects hide 0.15 * 0.2 = 0.03 s after the last shot.
			if (timer >= timeBetweenBullets * effectsDisplayTime) {
				DisableEffects ();
			}
		}


		public void DisableEffects ()
		{
			// Disable the line renderer and the light.
			gunLine.enabled = false;
			faceLight.enabled = false;
		}
			
		/// <summary>
		/// Public and unthrottled: it resets timer but never checks it, so callers set the fire
		/// rate.
		/// </summary>
		public void EnemyShoot ()
		{
			gunLine.SetPosition(1, shootHit.point);
			print("Enemy is shooting");
			timer = 0f;
			// Play the gun shot audioclip.
			gunAudio.Play ();

			// Stop the particles from playing if they were, then start the particles.
			gunParticles.Stop ();
			gunParticles.Play ();

			// Enable the line renderer and set it's first position to be the end of the gun.
			gunLine.enabled = true;
			gunLine.SetPosition (0, transform.position);

			// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
			shootRay.origin = ShootingOrigin.transform.position;
			shootRay.direction = transform.forward;

			// Perform the raycast against gameobjects on the player layer and if it hits something...
			if(GameObject.FindGameObjectWithTag("MyPlayer") && (Player.GetComponent<PlayerHealth> ().CurrentHealth > -5))
			{
			// Runs only while the player exists with health above -5; only Player-layer colliders
			// within range count.
			if (Physics.Raycast (shootRay, out shootHit, range, shootableMask)) {
				Debug.DrawRay (transform.position, shootRay.direction, Color.red);
				print ("Enemy RayCast Starts" + shootHit.transform.gameObject.tag);
				if (shootHit.transform.gameObject.tag == "MyPlayer") {
					print ("Player hit");
						var health = shootHit.transform.gameObject.GetComponent<PlayerHealth> ();
							if (health != null) {
							print ("Player Damage");
								// Each hit deals a fixed 5 damage.
								health.TakeDamage (5f);
							}
				}
			}
		}
	}
    }
}
