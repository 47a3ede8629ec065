using UnityEngine;

/// <summary>
/// On the enemy's forearm: while the enemy's swing is hitting, touching the player hurts the player,
/// at most once a second.
/// </summary>
public class WeaponHit : MonoBehaviour {
	public float Damage = 10;
	IsHittingScript IHS;
	float nextHit;

	void Start () {
		IHS = transform.root.GetComponent<IsHittingScript> ();
	}

	void OnTriggerStay(Collider col)
	{
		if (col.tag == "MyPlayer" && IHS.isHitting && Time.time >= nextHit) {
			nextHit = Time.time + 1;
			col.GetComponent<PlayerHealth> ().TakeDamage (Damage);
		}
	}
}
