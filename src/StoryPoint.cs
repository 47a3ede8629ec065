/*
 * Starts a story at most once, when a collider tagged MyPlayer enters. It moves the hero to this
 * object's pose, locks player and camera control, and gives StoryManager its dialogue lines and
 * this object to destroy later. It then starts SetStory and hides its mesh.
 */
using System;
using Object = UnityEngine.Object;

using UnityEngine;
using UnityEngine.UI;

public class StoryPoint : MonoBehaviour
{
	public string[] Dialogues;
	public StoryManager SManager;
	public MyGameManager GM;
	private bool done;


	void Start()
	{
		done = false;
	}

	//Collision Detection

	void OnTriggerEnter (Collider col)
	{
		if (col.tag == "MyPlayer" && !done) {
			SManager.SToryObject = gameObject;
			GM.HERO [1].transform.position = gameObject.transform.position;
			GM.HERO [1].transform.rotation = gameObject.transform.rotation;
			GM.HERO [1].GetComponent<TPSA_PlayerController> ().CanControll = false;
			GM.TPSCam.GetComponent<TPSA_PlayerCamera> ().CanControll = false;
			print ("Player Enter");
			done = true;
			foreach (string ss in Dialogues) {
				print ("Dia " + ss + "\n");
			}
			// Copying element by element gives the manager its own array, so the manager setting
			// it to null leaves this list intact.
			SManager.Dialogues = new string[Dialogues.Length];
			for (int i = 0; i < Dialogues.Length; i++) {
				SManager.Dialogues [i] = Dialogues [i];
			}
			StartCoroutine (SManager.SetStory ());
			GetComponent<MeshRenderer> ().enabled = false;
		}
	}
}
