/*
 * Adds 25 to the shared money total when the player touches this pickup, saves the total to
 * PlayerPrefs and updates the dollar label.
 */
using UnityEngine;


public class CollectMoney : MonoBehaviour {
	MyGameManager GM;
	int dollar=25;
	void Start () {
		if (GameObject.Find ("GameManager")) {
			
			GM = GameObject.Find ("GameManager").GetComponent<MyGameManager> ();
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag=="MyPlayer")
		{	
			GetComponent<AudioSource> ().Play ();
			MyGameManager.TotalMoney += dollar;
			PlayerPrefs.SetInt("TotalMoney", MyGameManager.TotalMoney);
			// Reads back the saved value, so the static total matches the stored one.
			MyGameManager.TotalMoney = PlayerPrefs.GetInt("TotalMoney");
			GM.DollarText.text = "$" + MyGameManager.TotalMoney;
			print (MyGameManager.TotalMoney+" : is player money");
			// Destroy takes effect at the end of the frame, so the lines below still run.
			Destroy(gameObject);
			GM.CollectMoney ();

			if(GetComponent<bl_MiniMapItem>())
			{
				GetComponent<bl_MiniMapItem> ().DestroyItem (true);
				print ("Destroyed minimap item civillian");
			}
		}
	}
}
