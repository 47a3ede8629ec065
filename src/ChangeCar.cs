using UnityEngine;

/// <summary>
/// On a city car's "ChangeCar" marker: the player stepping on it makes that car MyGameManager's
/// CurrentCar and shows the car button, which calls ChangePC.
/// </summary>
public class ChangeCar : MonoBehaviour {
	public GameObject CarBtn;
	MyGameManager GM;

	void Start () {
		GM = GameObject.Find ("GameManager").GetComponent<MyGameManager> ();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "MyPlayer" && !GM.CarActivated) {
			GM.CurrentCar = transform.root.gameObject;
			CarBtn.SetActive (true);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag == "MyPlayer" && !GM.CarActivated) {
			CarBtn.SetActive (false);
		}
	}
}
