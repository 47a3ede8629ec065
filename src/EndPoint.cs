using UnityEngine;
using System.Collections;

/// <summary>
/// Level goal trigger: reaching it with the player or a vehicle ends the stage after a short delay,
/// except on level 8, where it only shows the bomb-plant button.
/// </summary>
public class EndPoint : MonoBehaviour {
    public MyGameManager GM;
    public UIManager UIM;


    void DestroyCanvasIcon() {
        if (GetComponent<bl_MiniMapItem>()) {
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            print ("Destroyed minimap item civillian");

        }
    }
    void OnTriggerEnter(Collider col)

    {
        if (col.tag == "MyPlayer" || col.tag == "Vehicle") {
            print("Player Enter");
            StartCoroutine(SetEnd(GM.CurrentLevel));

            // Level 8 is skipped so the vehicle keeps its physics while the bomb button is shown.
            if (col.tag == "Vehicle" && GM.CurrentLevel!=8)
            {
                col.transform.root.GetComponent<Rigidbody>().isKinematic= true;
            }
        }
    }

    public void LevelSuccess()
    {
        UIM.ShowLevelSuccess();
        UIM.TurnOnOffCanvas(false);
        print("Level Success From EndPOINT");
    }

    void OnTriggerExit(Collider col)
    {

        // The player or vehicle leaving the zone on level 8 hides the bomb button again, so it is
        // only usable while inside.
        if (GM.CurrentLevel == 8 && (col.tag == "MyPlayer" || col.tag == "Vehicle"))
        {
            GM.BombPlantBtn.SetActive(false);
        }


    }

    IEnumerator SetEnd(int CurrentLvl)
    {

        yield return new WaitForSeconds(0.5f);

        // Levels 8 and 11 or above never finish here; those stages end elsewhere.
        if (CurrentLvl < 11 && CurrentLvl!=8 && GetComponent<BoxCollider>().enabled)
        {
            DestroyCanvasIcon();
            LevelSuccess();

            // Disabling the collider, checked above after the delay, stops a second entry from showing
            // the success screen twice.
            GetComponent<BoxCollider>().enabled = false;

            GM.HERO[1].GetComponent<TPSA_PlayerController>().CanControll = false;
            GM.TPSCam.GetComponent<TPSA_PlayerCamera>().CanControll = false;
        }

        if (CurrentLvl == 8)
        {
            GM.BombPlantBtn.SetActive(true);
        }

    }

}
