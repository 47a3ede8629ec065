/*
 * Sends the root's NavAgentMove after a player entering this trigger, then disables the box
 * collider so this fires once.
 */
using UnityEngine;

public class EnemyVision : MonoBehaviour
{


    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "MyPlayer")
        {

            if (transform.root.GetComponent<NavAgentMove>())
            {
                transform.root.GetComponent<NavAgentMove>().FollowObject = col.gameObject;
            }

            GetComponent<BoxCollider>().enabled = false;

        }
    }
}
