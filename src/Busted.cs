/*
 * Fails the level when a vehicle or the player touches this trigger, and freezes the pursuer.
 */
using UnityEngine;

public class Busted : MonoBehaviour {

	private UIManager UIM;


	void Start()
	{
		UIM = GameObject.Find ("UIManager").GetComponent<UIManager> ();

	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag=="Vehicle" || col.gameObject.tag=="MyPlayer")
		{
			print ("b U s t e d");
			// Components are read from the hierarchy root, not from this object.
			transform.root.GetComponent<NavAgentMove> ().enabled = false;
			transform.root.GetComponent<UnityEngine.AI.NavMeshAgent> ().Stop ();
			UIM.ShowLevelFail ();
			transform.root.GetComponent<Rigidbody>().isKinematic= true;
		}
	}

}
