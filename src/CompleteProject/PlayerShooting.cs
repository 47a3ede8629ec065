using System;
using Object = UnityEngine.Object;

using UnityEngine;

namespace CompleteProject
{
	/// <summary>
	/// canFire only records whether the fire button is held; this class does not read it.
	/// </summary>
	public class PlayerShooting : MonoBehaviour
	{
		public int damagePerShot = 20;                  // The damage inflicted by each bullet.
		public float timeBetweenBullets = 0.15f;        // The time between each shot.
		public float range = 100f;                      // The distance the gun can fire.
		float timer;                                    // A timer to determine when to fire.
		Ray shootRay = new Ray ();                                    // A ray from the gun end forwards.
		RaycastHit shootHit;								// A raycast hit to get information about what was hit.
		int shootableMask;                              // A layer mask so the raycast only hits things on the shootable layer.
		ParticleSystem gunParticles;                    // Reference to the particle system.
		LineRenderer gunLine;                           // Reference to the line renderer.
		AudioSource gunAudio;                           // Reference to the audio source.
		public Light faceLight;                                // Reference to the light component.
		float effectsDisplayTime = 0.2f;
		public GameObject ShootOrigin;
		public bool canFire;                             

		void Awake ()
		{
			// Create a layer mask for the Shootable layer.
			shootableMask = LayerMask.GetMask ("Shootable");

			// Set up the references.
			gunParticles = ShootOrigin.GetComponent<ParticleSystem> ();
			gunLine = ShootOrigin.GetComponent <LineRenderer> ();
			gunAudio = GetComponent<AudioSource> ();
		}


		void Update ()
		{
			// Add the time since Update was last called to the timer.
			timer += Time.deltaTime;

			// Hide muzzle effects 0.15 * 0.2 = 0.03 s after the last shot.
			if(timer >= timeBetweenBullets * effectsDisplayTime)
			{
				DisableEffects ();
			}
		}

		// This is called when on pointer up of Fire Button
		public void FiringPanelPointerUp()
		{
			canFire = false;
		}


		// This is called when on pointer down of Fire Button
		public void FiringPanelPointerDown()
		{
			canFire = true;
		}


		public void DisableEffects ()
		{
			// Disable the line renderer and the light.
			gunLine.enabled = false;
			faceLight.enabled = false;
		}

		/// <summary>
		/// Not throttled here; resetting timer only restarts the effects countdown.
		/// </summary>
		public void Shoot ()
		{
			print("Shoot Method Called!");
			// Reset the timer.
			timer = 0f;

			// Play the gun shot audioclip.
			gunAudio.Play ();

			// Enable the light.
			faceLight.enabled = true;

			// Stop the particles from playing if they were, then start the particles.
			gunParticles.Stop ();
			gunParticles.Play ();

			// Enable the line renderer and set it's first position to be the end of the gun.
			gunLine.enabled = true;
			gunLine.SetPosition (0, ShootOrigin.transform.position);

			// Set the shootRay so that it starts at the end of the gun and points forward from the barrel.
			shootRay.origin = ShootOrigin.transform.position;
			// The ray starts at the muzzle but points along this object's forward, not the
			// muzzle's.
			shootRay.direction = transform.forward;

			// Perform the raycast against gameobjects on the shootable layer and if it hits something...
			if(Physics.Raycast (shootRay, out shootHit, range, shootableMask))
			{
				print("Shoothit name: " + shootHit.transform.name);
					// Only MyEnemyAI hits take damage, a fixed 60 each; other Shootable hits just
					// end the line.
					if(shootHit.collider.GetComponent<MyEnemyAI>()) // Using the MyEnemyAI script for harming enemy.
					{
						print("EnemyAI Hitted");
						var health = shootHit.collider.GetComponent<MyEnemyAI>();	
							if (health != null)
							{
								health.EnemyDamage(60);
								print("Apply Damage");
							}
				}
				print ("Shooting Object name is: " + shootHit.transform.name);
				gunLine.SetPosition (1, shootHit.point);
			}
			// If the raycast didn't hit anything on the shootable layer...
			else
			{
				// ... set the second position of the line renderer to the fullest extent of the gun's range.
				gunLine.SetPosition (1, shootRay.origin + shootRay.direction * range);
			}
		}
	}
}
