/*
 * Plays the level 1 opening cutscene on a dedicated camera, then hands control to the player.
 * Start hides the first hero and the HUD, shows the footage canvas and starts StartCam. StartCam
 * drives the whole sequence with timed waits and finally enables the hero, HUD, hint and endpoint.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Level1Tutorial : MonoBehaviour {

    public GameObject HintPanel;
    public Text HintText;
    public MyGameManager GM;
    public UIManager UIM;
    AudioSource btnTap;
    public GameObject WalkerCar1;
    public GameObject TCamera;
    public GameObject GunMen;
    public GameObject TBrother;
    public GameObject FireParticle;
    public GameObject Endpoint;
    public GameObject CanvasFootage;
    public Transform Cam2Pos;
	// Use this for initialization
	void Start () {
        TCamera.SetActive(true);
        CanvasFootage.SetActive(true);
        GM.HERO[0].SetActive(false);
        btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();

        WalkerCar1.SetActive(true);
        UIM.TurnOnOffCanvas(false);
        StartCoroutine(StartCam());
        TBrother.GetComponent<BroAi>().enabled = true;
    }


    IEnumerator StartCam()
    {
        // The sequence runs about 32.4 seconds in all: 15 before the first fade, then 0.5, 5, 0.5,
        // 0.2, 0.2, 5, 5, 0.5 and 0.5.
        yield return new WaitForSeconds(15f);
        GM.FadeInImg.SetActive(true);
        yield return new WaitForSeconds(.5f);

        TCamera.transform.position = Cam2Pos.transform.position;
        TCamera.transform.rotation = Cam2Pos.transform.rotation;


        GunMen.SetActive(true);

        yield return new WaitForSeconds(5f);
       // Zero speed halts the gunman's NavMeshAgent, and disabling its BroAi keeps that script
       // from running, so the shooting animation plays in place.
       GunMen.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = 0;
        GunMen.GetComponent<BroAi>().enabled = false;
        GunMen.GetComponent<Animator>().SetBool("Rifle", true);
        GunMen.GetComponent<Animator>().SetBool("Attack1", true);
        yield return new WaitForSeconds(.5f);
        FireParticle.SetActive(true);
        TBrother.GetComponent<Animator>().SetBool("PersonDead", true);

        // Toggling ScreenBlood on, off and on at 0.2-second steps makes a short flash before it is
        // cleared five seconds later.
        GM.HERO[1].GetComponent<PlayerHealth>().ScreenBlood.SetActive(true);
        yield return new WaitForSeconds(.2f);
        GM.HERO[1].GetComponent<PlayerHealth>().ScreenBlood.SetActive(false);
        yield return new WaitForSeconds(.2f);
        GM.HERO[1].GetComponent<PlayerHealth>().ScreenBlood.SetActive(true);
        yield return new WaitForSeconds(5f);
        FireParticle.SetActive(false);
        GunMen.GetComponent<Animator>().SetBool("Attack1", false);
        GM.HERO[1].GetComponent<PlayerHealth>().ScreenBlood.SetActive(false);


        yield return new WaitForSeconds(5f);
        GM.FadeInImg.SetActive(true);
        yield return new WaitForSeconds(.5f);

        // Cutscene objects are hidden before HERO[0] returns so the two setups do not show
        // together.
        TCamera.SetActive(false);
        GunMen.SetActive(false);
        TBrother.SetActive(false);
        WalkerCar1.SetActive(false);
        CanvasFootage.SetActive(false);
        yield return new WaitForSeconds(.5f);
        GM.HERO[0].SetActive(true);
        UIM.TurnOnOffCanvas(true);
        HintPanel.SetActive(true);
        HintText.text = "Follow Green Circle you can Drive any Car";
        Endpoint.SetActive(true);

    }
   
}
