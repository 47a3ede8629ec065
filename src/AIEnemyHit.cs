using UnityEngine;
using System.Collections;

/// <summary>
/// A melee swing: Attack1 is set for SwingTime, which IsHittingScript turns into isHitting.
/// </summary>
public class AIEnemyHit : MonoBehaviour {
	public float SwingTime = 1;
	bool swinging;

	// NavAgentMove calls this every frame while the agent stands at its target; one swing runs at a time.
	public void Attack()
	{
		if (swinging || GetComponent<MyEnemyAI> ().isDead) {
			return;
		}
		swinging = true;
		StartCoroutine (Swing ());
	}

	IEnumerator Swing()
	{
		GetComponent<Animator> ().SetBool ("Attack1", true);
		yield return new WaitForSeconds (SwingTime);
		GetComponent<Animator> ().SetBool ("Attack1", false);
		swinging = false;
	}
}
