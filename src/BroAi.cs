/*
 * Walks a NavMeshAgent through KillPosition in order. SetPos restarts itself every 0.1 seconds,
 * sets the destination and measures the distance to the current point. Within stopping distance,
 * it snaps to that point's position and rotation and moves to the next index. After the last
 * point, it disables the agent and stops walking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BroAi : MonoBehaviour {
	public GameObject[] KillPosition;
	Animator anim;
	NavMeshAgent nma;
	float dist;
	bool reached;
	int i=0;
	// Use this for initialization
	void Start () {
		reached = false;
		anim = GetComponent<Animator>();
		nma = GetComponent <NavMeshAgent>();
		StartCoroutine (SetPos());
	}

	IEnumerator SetPos()
	{
		anim.SetBool ("Walking", true);
		anim.SetFloat("AxisY",1);
		yield return new WaitForSeconds (0.1f);
		if (i < KillPosition.Length) {
			nma.SetDestination (KillPosition [i].transform.position);
			dist = Vector3.Distance (gameObject.transform.position, KillPosition [i].transform.position);
		}
		if (dist < nma.stoppingDistance && !reached) {
			reached = true;
			nma.SetDestination (KillPosition [i].transform.position);
			print ("Enter 0");
			anim.SetBool ("Walking", false);
			anim.SetFloat ("AxisY", 0f);
			gameObject.transform.position = KillPosition [i].transform.position;
			gameObject.transform.rotation = KillPosition [i].transform.rotation;
			print ("I value:"+i);
			i=i+1;
			// On arrival at the third point, hides a PCODE child if there is one.
			if (i == 3 && gameObject.transform.FindChild ("PCODE")) {
				gameObject.transform.FindChild ("PCODE").gameObject.SetActive (false);
						}

			if (i == KillPosition.Length) {
				nma.enabled = false;
				reached = true;
				anim.SetBool ("Walking", false);
				anim.SetFloat ("AxisY", 0f);
				yield return new WaitForSeconds (1f);
				print ("REached to last postion");
				}
		}
		// Each pass starts a fresh coroutine, so polling goes on until every point is reached.
		if(i<KillPosition.Length)
		{
			reached=false;
			if (!reached) {
				StartCoroutine (SetPos ());
			}
		}
	}
}
