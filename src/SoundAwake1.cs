using UnityEngine;

/// <summary>
/// On the menu music: keeps it across scene loads.
/// </summary>
public class SoundAwake1 : MonoBehaviour {
	void Awake () {
		DontDestroyOnLoad (gameObject);
	}
}
