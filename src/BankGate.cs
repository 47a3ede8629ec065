/*
 * Opens the gate by playing its position tween forward when an object tagged MyPlayer enters the
 * trigger, then reverses it five seconds later.
 */
using UnityEngine;
using System.Collections;

public class BankGate : MonoBehaviour {

	bool PEnter;



	void Start () {

	}


	void OnTriggerEnter(Collider col)
	{	
		if(col.gameObject.tag=="MyPlayer" && PEnter==false)
		{
			GetComponent<TweenPosition> ().PlayForward ();
			// Blocks re-entry triggers until closeGate has played the tween back.
			PEnter = true;
			print ("OpenGate");
			StartCoroutine (closeGate());
		}
	}

	IEnumerator closeGate() {

		yield return new WaitForSeconds (5);
		GetComponent<TweenPosition> ().PlayReverse ();
		PEnter=false;
	}
	
}
