/*
 * Fails the level when the player's machete hits this civilian during an attack.
 */
using UnityEngine;

public class CivilianAi : MonoBehaviour {
	MyGameManager GM;
	Animator anim;
	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<MyGameManager> ();
		anim = GetComponent<Animator> ();
	}
	void Update () {
		
	}


	void OnTriggerEnter(Collider col)
	{
		// Counts only a collider named Machete whose root has an attacking TPSA_PlayerController.
		if(col.transform.root.GetComponent<TPSA_PlayerController>() && col.name=="Machete" &&col.transform.root.GetComponent<TPSA_PlayerController>().IsAttacking){
			print ("Civilian ko maardia raybabaa! :D");
			EnemyDamage (100);
			col.transform.root.GetComponent<Animator>().enabled=false;
				
			
		}
	}
	public void  EnemyDamage(float Damage)
	{
		// The tag must match this spelling exactly.
		if (tag=="Civillian") {
			anim.SetBool("PersonDead",true);
				print ("Civilian ko maar dia");
				GM.UIM.ShowLevelFail();
		}
	}
}
