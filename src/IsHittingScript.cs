/*
 * Keeps isHitting true while the Animator's Attack1 flag is set and for one second after it
 * clears.
 */
using UnityEngine;
using System.Collections;

public class IsHittingScript : MonoBehaviour {

    public bool isHitting = false;
    bool wasAttacking;

    void Update()
    {
        if (GetComponent<Animator>().GetBool("Attack1"))
        {

            // Cancelling a pending StopHit lets a new attack inside that second keep the flag on.
            StopAllCoroutines();
            isHitting = true;
            wasAttacking = true;

        }
        else
        if (wasAttacking)
        {
            StartCoroutine(StopHit());
            wasAttacking = false;
        }

    }
    IEnumerator StopHit()
    {
        yield return new WaitForSeconds(1f);
        isHitting = false;
    }
}
