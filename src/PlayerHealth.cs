using UnityEngine;
using System.Collections;

/// <summary>
/// The hero's health. It may go below 0: the enemies check for more than -3 and -5.
/// </summary>
public class PlayerHealth : MonoBehaviour {
	public float CurrentHealth = 100;
	public GameObject ScreenBlood;
	public bool Herodie;

	public void TakeDamage(float amount)
	{
		CurrentHealth -= amount;
		StartCoroutine (FlashBlood ());
		// RewardScript undoes each of these steps for the bonus life.
		if (CurrentHealth <= 0 && !Herodie) {
			Herodie = true;
			GetComponent<Animator> ().SetBool ("PersonDead", true);
			GetComponent<HeroCtrl> ().moveSpeed = 0;
			UIManager UIM = GameObject.Find ("UIManager").GetComponent<UIManager> ();
			UIM.TurnOnOffCanvas (false);
			UIM.ShowLevelFail ();
			print ("Hero died");
		}
	}

	IEnumerator FlashBlood()
	{
		ScreenBlood.SetActive (true);
		yield return new WaitForSeconds (0.2f);
		ScreenBlood.SetActive (false);
	}
}
