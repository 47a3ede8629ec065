using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// The gameplay controls and the end-of-level panels. Scripts find it by the name "UIManager".
/// </summary>
public class UIManager : MonoBehaviour {
	public GameObject GameplayUI, LevelFailPanel, LevelSuccessPanel;

	public void TurnOnOffCanvas(bool isOn)
	{
		GameplayUI.SetActive (isOn);
	}

	/// <summary>
	/// Also unlocks the next level, which LevelSelectionSMR reads as "UnlockedLevel".
	/// </summary>
	public void ShowLevelSuccess()
	{
		LevelSuccessPanel.SetActive (true);
		int nextLevel = PlayerPrefs.GetInt ("CurrentLevel") + 1;
		if (nextLevel > PlayerPrefs.GetInt ("UnlockedLevel", 1)) {
			PlayerPrefs.SetInt ("UnlockedLevel", nextLevel);
		}
	}

	public void ShowLevelFail()
	{
		LevelFailPanel.GetComponent<TweenPosition> ().PlayForward ();
	}

	// false pauses the enemies' agents, true lets them move again.
	public void StopEnemy(bool isMoving)
	{
		foreach (MyEnemyAI enemy in FindObjectsOfType<MyEnemyAI> ()) {
			enemy.GetComponent<NavMeshAgent> ().enabled = isMoving;
		}
	}

	public IEnumerator setResumeBtns()
	{
		yield return new WaitForSeconds (0.5f);
		TurnOnOffCanvas (true);
	}

	public void ResumeBtnPressed()
	{
		Time.timeScale = 1;
	}

	// The success and fail panels' menu button: the menu opens on level selection.
	public void MenuBtnPressed()
	{
		MainMenuController.LevelSelect = true;
		Time.timeScale = 1;
		SceneManager.LoadScene (0);
	}
}
