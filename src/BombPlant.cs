/*
 * Runs a bomb-planting sequence for the current level. BombPlantingStart hides the hero and
 * gameplay UI, locks the camera and controller, and plays the plant animation. PlantingBomb then
 * restores control after fourteen seconds, shows the hint, starts the countdown and arms the bomb
 * trigger. After ten more seconds it shows the blast and calls CheckLevel. CheckLevel reports
 * success or failure depending on whether the player left the bomb's collider, which the trigger
 * callbacks track on level 8 only.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class BombPlant : MonoBehaviour {
	public Text BombTimer;
	private bool allowTimer = false;
	public GameObject BombTimeObj;
	public UIManager UIM;
	public MyGameManager GM;
	float Level_clockTime = 10f;
	/// <summary>
	/// Static, so every BombPlant shares one flag; Start resets it to true.
	/// </summary>
	static bool BombOut = true;
	void Start() {
		BombOut=true;
	}
	void FixedUpdate() {
		LevelTimer ();
	}
	public void LevelTimer() {
		if (allowTimer) {
			if (Level_clockTime > 0)
				Level_clockTime -= Time.deltaTime;

			// Whole seconds left: 9.4 becomes 9, giving 9 seconds and 0 minutes, so the label
			// reads "09".
			int Rem_sec = ((int)Level_clockTime % 60);
			int Rem_min = ((int)Level_clockTime / 60);
			// True once the clock drops below one second, and on every tick after that.
			if (Rem_min==0&&Rem_sec==0) {
				print ("Bomb has been blasted!");
			}
			BombTimer.text = Rem_sec.ToString ("00");

		}
	}

	public void BombPlantingStart () {
		GM.HeroRender.SetActive (false);
		// Levels is indexed from zero while CurrentLevel counts from one.
		if(GM.Levels[GM.CurrentLevel - 1].transform.FindChild("EndPoint").gameObject.activeInHierarchy){
			GM.Levels[GM.CurrentLevel - 1].transform.FindChild("EndPoint").gameObject.SetActive(false);

		}
		UIM.GameplayUI.SetActive (false);
		GM.HERO[0].GetComponent<TPSA_PlayerCamera>().CanControll=false;
		GM.HERO[1].GetComponent<TPSA_PlayerController>().CanControll=false;
		GM.HERO[0].GetComponent<TPSA_PlayerCamera> ().enabled = false;
		GM.HeroBomb.SetActive(true);
		GM.HeroBomb.GetComponent<Animator>().SetTrigger("Plant");
		StartCoroutine(PlantingBomb());
	}
	IEnumerator PlantingBomb() {
		GM.BombPlantBtn.SetActive(false);
		// Control stays locked for this wait while the plant animation plays.
		yield return new WaitForSeconds(14f);
		GM.HintText.text = "Move out from Bomb Range!";
		GM.HintPanel.SetActive (true);
		Time.timeScale = 0f;
		BombTimeObj.SetActive (true);
		allowTimer=true;
		GetComponent<BoxCollider> ().enabled = true;
		GM.MainBomb.SetActive (true);
		print ("After 14 Seconds");
		GM.HeroBomb.SetActive(false);
		GM.HeroRender.SetActive (true);
		UIM.GameplayUI.SetActive (true);
		GM.HERO[0].GetComponent<TPSA_PlayerCamera>().CanControll=true;
		GM.HERO[1].GetComponent<TPSA_PlayerController>().CanControll=true;
		GM.HERO[0].GetComponent<TPSA_PlayerCamera> ().enabled = true;

		yield return  new WaitForSeconds(10f);
		GM.BlastParticles.SetActive (true);
		GM.MainBomb.SetActive (false);
		CheckLevel ();


	}
	void OnTriggerStay(Collider col) {
		if(col.gameObject.tag=="MyPlayer" && GM.CurrentLevel==8)
		{
			print (BombOut+"Trigger Stay");
			// Set on each physics step while the player stays inside; OnTriggerExit sets it back
			// to true.
			BombOut=false;
		}
	}

	void OnTriggerExit(Collider col) {
		if(col.gameObject.tag=="MyPlayer" && GM.CurrentLevel==8)
		{
			BombOut=true;
			print (BombOut+"Trigger Exit");
		}
	}

	void CheckLevel()
	{
		// True means the player was outside the bomb collider when it went off.
		if(BombOut)
		{
			UIM.TurnOnOffCanvas (false);
			UIM.ShowLevelSuccess ();

		}

		else {
			UIM.TurnOnOffCanvas (false);
			UIM.ShowLevelFail ();
			GM.HERO [1].GetComponent<PlayerHealth> ().TakeDamage (100);

		}


	}

}
