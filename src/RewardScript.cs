/*
 * When a rewarded video finishes, the hero at GM.HERO[1] is revived with health 50, cleared dead
 * flags and speed 2.5. The fail panel tweens back, the canvas returns, and a bonus-life hint
 * appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardScript : MonoBehaviour {

	public MyGameManager GM;
	public UIManager UIM;
	public GameObject HintPanel;
	public Text HintText;

	/// <summary>
	/// Pairing this with OnDisable keeps the handler subscribed only while this component is
	/// enabled.
	/// </summary>
	void OnEnable() { ConsoliAds.onRewardedVideoCompleted += OnRewardedComplete; }
	void OnDisable() { ConsoliAds.onRewardedVideoCompleted -= OnRewardedComplete; }

	public void OnRewardedComplete()
	{
		GM.HERO [1].GetComponent<PlayerHealth> ().CurrentHealth = 50;
		UIM.LevelFailPanel.GetComponent<TweenPosition> ().PlayReverse ();
		print (" Completed !Show Rewarded Video");
		GM.HERO[1].GetComponent<Animator> ().SetBool ("PersonDead", false);
		UIM.TurnOnOffCanvas (true);
		GM.HERO [1].GetComponent<HeroCtrl> ().moveSpeed = 2.5f;
		GM.HERO [1].GetComponent<PlayerHealth> ().Herodie = false;
		HintPanel.SetActive (true);
		HintText.text = "You got Bonus Life";
	}

}
