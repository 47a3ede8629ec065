/*
 * Runs the level select screen: it locks buttons past the saved progress and preloads scene 1 with
 * activation held back. On a level choice it saves CurrentLevel, animates a timed loading bar,
 * then lets the preloaded scene activate. BackBPress gates the level and back buttons so only one
 * press is handled until its coroutine clears the flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class LevelSelectionSMR : MonoBehaviour
{

    public GameObject LevelBtnParent;
    private GameObject[] LevelButtons;
    private int UnlockedLevel;
    AudioSource btnTap;
    public GameObject MainCamera;
    GameObject BGSound;
    public GameObject LevelSelectionObj;
    public GameObject MainMenuObj;
    public GameObject FadeInOut;
    public GameObject BackBtn;
    public Image LoadingBarimg;
    public MainMenuController MMC;
    AsyncOperation async;
    bool BackBPress;

    void Start()
    {
        Invoke("setLoadingBool", 4f);
        BGSound = GameObject.Find("BGsound");
        if (BGSound)
        {
            BGSound.transform.position = MainCamera.transform.position;
        }
        if (GameObject.Find("BtnTap"))
        {
            btnTap = GameObject.Find("BtnTap").GetComponent<AudioSource>();
        }

        // UnlockedLevel defaults to 1, so with no saved progress only the first button opens.
        UnlockedLevel = PlayerPrefs.GetInt("UnlockedLevel", 1);

        StartCoroutine("preloadScene");


        LevelButtons = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            LevelButtons[i] = LevelBtnParent.transform.GetChild(i).gameObject;
            // Button i is level i+1; with UnlockedLevel 3, buttons 0 to 2 are interactable and the
            // rest show their first child instead.
            if (i + 1 <= UnlockedLevel)
            {
                LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = true;
                LevelBtnParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(false);


            }
            else
            {
                LevelBtnParent.transform.GetChild(i).gameObject.GetComponent<Button>().interactable = false;
                LevelBtnParent.transform.GetChild(i).gameObject.transform.GetChild(0).gameObject.SetActive(true);


            }


        }
    }
    IEnumerator preloadScene()
    {
        Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
        //loads scene async to prevent game freeze
        async = Application.LoadLevelAsync(1);
        // Holding activation back lets the load proceed while the menu stays up; the scene
        // switches only when allowSceneActivation becomes true in fillLoadingBar or ActivateScene.
        async.allowSceneActivation = false;
        yield return async;
    }
    IEnumerator fillLoadingBar()
    {
        yield return new WaitForSeconds(0.05f);
        // The bar is timed rather than read from the load: 0.005 every 0.05 seconds, so filling
        // from zero takes about 190 steps, near 9.5 seconds, before activation.
        if (LoadingBarimg.fillAmount <= 0.95)
        {
            LoadingBarimg.fillAmount += 0.005f;
            StartCoroutine(fillLoadingBar());
        }
        else
        {
            ConsoliAds.Instance.ShowInterstitial(2);
            Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
            async.allowSceneActivation = true;
        }
    }

    public void ActivateScene()
    {
        async.allowSceneActivation = true;
    }


    IEnumerator LoadLevelDelay(int levelno)
    {
        yield return new WaitForSeconds(1f);
        LoadingBarimg.transform.parent.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        BackBPress = false;
        ConsoliAds.Instance.HideBanner();
        // CurrentLevel is saved just before the bar starts, so it is written well before the next
        // scene can activate.
        PlayerPrefs.SetInt("CurrentLevel", levelno);
        StartCoroutine(fillLoadingBar());
    }
    public void LevelSelectBtnPressed(int levelno)
    {
        // The flag stays set for three seconds in LoadLevelDelay, so repeated taps during the
        // popup tween are ignored.
        if (!BackBPress)
        {
            BackBPress = true;
            MMC.LevelSelectPopUp.GetComponent<TweenPosition>().PlayReverse();

            if (PlayerPrefs.GetInt("Sound", 1) == 1) { gameObject.GetComponent<AudioSource>().Play(); };
            StartCoroutine(LoadLevelDelay(levelno));


            if (PlayerPrefs.GetInt("Music", 1) == 1)
            {
                // Keeping the menu music object alive carries it into the loaded level only when
                // music is enabled.
                DontDestroyOnLoad(MMC.BGMusic);
            }

          
        }
    }
    public void BackBtnPressed()
    {
        if (!BackBPress)
        {
            BackBPress = true;
            ConsoliAds.Instance.HideBanner();
            if (PlayerPrefs.GetInt("Sound", 1) == 1) { gameObject.GetComponent<AudioSource>().Play(); };
            MMC.LevelSelectPopUp.GetComponent<TweenPosition>().PlayReverse();
            StartCoroutine(WaitForLevel());
        }
    }
    IEnumerator WaitForLevel()
    {
        yield return new WaitForSeconds(1f);

        // Clearing the flag after one second lets the menu accept presses again once the popup has
        // tweened away.
        BackBPress = false;
        for (int i = 0; i < MMC.PlayButtons.Length; i++)
        {

            MMC.PlayButtons[i].GetComponent<TweenPosition>().PlayForward();
            
        }
        ConsoliAds.Instance.ShowInterstitial(0);

    }
}
