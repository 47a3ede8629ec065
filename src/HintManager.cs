/*
 * Shows a one-time hint when the player walks into this trigger and resumes play when its OK
 * button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintManager : MonoBehaviour
{
    public GameObject HintPanel;
    public GameObject HintRotator;
    public string HintText;
    public Text HintPanelText;
    public MyGameManager GM;
    public AudioSource btnTap;
    public UIManager UIM;

    void Start()
    {

        GM = GameObject.Find("GameManager").GetComponent<MyGameManager>();
        UIM = GameObject.Find("UIManager").GetComponent<UIManager>();

    }

    void OnTriggerEnter(Collider col)
    {

        // Only the player tag counts; vehicles pass through without triggering the hint.
        if (col.tag == "MyPlayer")
        {

            btnTap.Play();
            UIM.TurnOnOffCanvas(false);
            if (GetComponent<bl_MiniMapItem>())
            {
                GetComponent<bl_MiniMapItem>().DestroyItem(true);
                print("Destroyed minimap item civillian");

            }
            print("Enter Hint");

            HintPanelText.text = HintText;
            HintPanel.SetActive(true);
            // Disabling the collider stops a second entry during the one second before the object
            // is destroyed.
            gameObject.GetComponent<BoxCollider>().enabled = false;

            HintRotator.SetActive(false);
           
            UIM.StopEnemy(false);
            
            print("Trigger Enter");

            Destroy(gameObject, 1f);

        }

    }



    public void HintOKButtonPressed()
    {
        HintPanel.SetActive(false);
        // Restores normal time in case play was frozen while the hint was up.
        Time.timeScale = 1f;
        UIM.StopEnemy(true);
        

        print("Destroyhint1");
        btnTap.Play();

        StartCoroutine(UIM.setResumeBtns());
    }

}
