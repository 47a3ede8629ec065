/*
 * Shows dialogue lines one at a time. SetStory hides the main canvas and types the current line,
 * and the Ok button advances StoryLine and calls SetStory again. When the lines run out, level 2
 * switches weapon and level 5 charges 200 money or fails the level. The state then resets, the
 * story trigger is destroyed, and enemies and controls resume.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

public class StoryManager : MonoBehaviour
{
	public MyGameManager GM;
	public UIManager UIM;
	public string[] Dialogues;
	public Text DialogueText;
	int StoryLine;
	public GameObject DialoguePanel;
	public GameObject NextButton;
	public GameObject SToryObject;
	public HintManager HM;

	public void DialogueOkButton()
	{
		print ("Ok Button Pressed!");
		// Advancing first means the check in SetStory sees the next index; reaching
		// Dialogues.Length ends the story.
		StoryLine++;
		StartCoroutine (SetStory ());
		// This runs before SetStory's 0.1 s wait ends, so Next stays disabled until writeText
		// finishes the new line.
		NextButton.transform.GetComponentInChildren<Button> ().interactable = false;
	}


	// This is called when a Story Point triggers the dialogue
	public IEnumerator SetStory()
	{
		yield return new WaitForSeconds (0.1f);
		if (StoryLine < Dialogues.Length) 
		{
			UIM.TurnOnOffCanvas (false);
			DialoguePanel.SetActive (true);
			print ("Text" + Dialogues[StoryLine]);
			StartCoroutine (writeText (DialogueText, Dialogues [StoryLine], 0.01f));
		}
		else 
		{
			GM.StoryDone = true;
			if(GM.CurrentLevel == 2) // After First Story
			{
				GM.HERO [1].GetComponent<TPSA_WeaponController> ().SelectWeaponByIndex (6);
			}

			if(GM.CurrentLevel == 5) // After 3rd Story
			{
				// The saved total decides, and the new saved value is MyGameManager.TotalMoney
				// minus 200.
				if (PlayerPrefs.GetInt ("TotalMoney") >= 200) 
				{
					GM.WeaponChange.SetActive (true);
					PlayerPrefs.SetInt ("TotalMoney", (MyGameManager.TotalMoney -= 200));
					print (PlayerPrefs.GetInt ("TotalMoney"));
					// CurrentLevel 5 maps to Levels[4], whose EndPoint child is activated.
					GM.Levels [GM.CurrentLevel - 1].transform.FindChild ("EndPoint").gameObject.SetActive (true);
					HM.HintPanel.SetActive (true);
					HM.HintPanelText.text = "Get a Car & Drive to Bank!";
					UIM.TurnOnOffCanvas (false);
					Time.timeScale = 0;
				} 
				else 
				{
					GM.GameOverText.text = "Not Enough Money of $200\nPlay Previous Level and Make Money!";
					UIM.ShowLevelFail ();
					UIM.TurnOnOffCanvas (false);
					Time.timeScale = 0;
					// The level has failed: the dialogue closes and time and controls stay stopped.
					DialoguePanel.SetActive (false);
					yield break;
				}
			}

			// Clearing the lines and the index readies the manager for the next StoryPoint, which
			// supplies a fresh array.
			Dialogues = null;
			StoryLine = 0;
			print ("No Dialogue Found!");
			DialoguePanel.SetActive (false);
			UIM.TurnOnOffCanvas (true);
			UIM.ResumeBtnPressed ();
			Object.Destroy (SToryObject);
			GM.EnemyGenerator.GetComponent<Generate_Prisoner> ().enabled = true;
			GM.HERO [1].GetComponent<TPSA_PlayerController> ().CanControll = true;
			GM.TPSCam.GetComponent<TPSA_PlayerCamera> ().CanControll = true;
		}
	}


	// This is called to animate Dialogue Text
	IEnumerator writeText(Text obj, string text, float speed)
	{
		string gradualText = string.Empty;
		obj.text = "_";

		for (int i = 0; i < text.Length; i++) {
			// The visible prefix grows by one character per step: "Hi" shows "H", then "Hi", each
			// held for speed seconds.
			gradualText = gradualText + text [i];
			obj.text = gradualText;
			yield return new WaitForSeconds (speed);
		}
		obj.text = text;
		// Next is enabled after the last character, or at once for an empty line.
		NextButton.transform.GetComponentInChildren<Button> ().interactable = true;
	}



}
