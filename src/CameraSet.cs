using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies the slider value straight into the target's world Y every frame, keeping X and Z as they
/// are.
/// </summary>
public class CameraSet : MonoBehaviour {


	public Transform CameraTarget;

	Slider s;
	float val;
	public Text tx;
	float y;
	void Start () {
		s = GetComponent<Slider> ();
	}
	
	void Update () {
		val = s.value;
		tx.text = "Camera Target: "+s.value;
		CameraTarget.transform.position = new Vector3 (CameraTarget.transform.position.x,val,CameraTarget.transform.position.z);
	}
}
