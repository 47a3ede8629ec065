/*
 * Fails the level or freezes a civilian when a trigger is entered, depending on this object's
 * name. A PCODE object fails the level when the player enters it. A Civilian fails the level when
 * it reaches an EnemyDestination, and it stops its movement, AI and animation when the player
 * touches it.
 */
using UnityEngine;

public class EnterFail : MonoBehaviour
{
    UIManager UIM;

    /// <summary>
    /// Cleared by the first matching entry, so this object acts at most once and the later checks
    /// in the same call are skipped.
    /// </summary>
    bool CanEnter = true;
    void Start()
    {
        UIM = GameObject.Find("UIManager").GetComponent<UIManager>();

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "MyPlayer" && CanEnter && this.gameObject.name == "PCODE")
        {
            CanEnter = false;
            UIM.ShowLevelFail();
            print("Level failed from EnterFail");
        }
        if (col.transform.tag == "EnemyDestination" && CanEnter && this.gameObject.name == "Civilian")
        {
            CanEnter = false;
            UIM.ShowLevelFail();
            print("Level failed from EnterFail");
        }
        if (col.transform.tag == "MyPlayer" && CanEnter && this.gameObject.name == "Civilian")
        {
            print("Grabbed MyPlayer ");
            CanEnter = false;
            this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
            this.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
            this.gameObject.GetComponent<BroAi>().enabled = false;
            this.gameObject.GetComponent<Animator>().SetBool("Walking", false);
            this.gameObject.GetComponent<Animator>().SetFloat("AxisY", 0);
            this.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
}
