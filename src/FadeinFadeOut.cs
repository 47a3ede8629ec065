/*
 * Each time the object is enabled, its Image snaps to transparent, fades in over two seconds,
 * fades out over two more, and then the object deactivates itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeinFadeOut : MonoBehaviour {


	void OnEnable()
	{
		GetComponent<Image> ().CrossFadeAlpha(0, 0.0f, false);
		StartCoroutine (SetFade());
	}



	IEnumerator SetFade()
	{
		GetComponent<Image> ().CrossFadeAlpha(1, 2f, false);
		yield return new WaitForSeconds(2);
		GetComponent<Image> ().CrossFadeAlpha(0 ,2f, false);
			yield return new WaitForSeconds (2f);
			gameObject.SetActive (false);
	}
}
