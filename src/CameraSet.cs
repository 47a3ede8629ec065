/*
 * Each frame, sets the camera target's height to the slider value, keeps x and z, and shows the
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSet : MonoBehaviour {


	public Transform CameraTarget;

	Slider slider;
	float val;
	public Text tx;
	float y;
	void Start () {
		slider = GetComponent<Slider> ();
	}
	
	void Update () {
		val = slider.value;
		tx.text = "Camera Target: "+slider.value;
		CameraTarget.transform.position = new Vector3 (CameraTarget.transform.position.x,val,CameraTarget.transform.position.z);
	}
}
