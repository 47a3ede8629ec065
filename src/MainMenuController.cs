/*
 * Runs the main menu. Start restores the sound, music and quality toggles from PlayerPrefs,
 * swapping each button sprite between On and Off and enabling or disabling the background music
 * source, and it requests interstitial and banner ads. The button handlers flip the same keys,
 * stored as 1 or 0 with 1 as the default. They play a click from this object's AudioSource when
 * "Sound" is 1. PlayButton and ConfigurationBtnClicked share the BtnPress latch, which BtnSetting
 * reopens a second later, and they move panels by running TweenPosition forward or in reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MainMenuController : MonoBehaviour
{


    public GameObject[] MMPanel;
    public Sprite On;
    public Sprite Off;
    public GameObject SoundButton;
    public GameObject BGMusic;
    public GameObject MusicButton;
    public GameObject QualityButton;
    public AudioSource btnclick;
    public GameObject LevelSelectionObj;
    public GameObject MainMenuObj;
    public GameObject FadeInOut;
    /// <summary>
    /// Closed by PlayButton or ConfigurationBtnClicked and reopened by BtnSetting, so further taps
    /// on either within one second are ignored.
    /// </summary>
    bool BtnPress;
    public GameObject[] PlayButtons;
    public GameObject LevelSelectPopUp;
    public GameObject ConfigurationPopUp;
    int BGSoundcount;

    /// <summary>
    /// Being static, it keeps its value across scene loads. When Start finds it true, the menu goes
    /// straight to level selection and clears the flag.
    /// </summary>
    public static bool LevelSelect = false;
    void Start()
    {


        // Must be opened before the PlayButton call below, because a bool field starts false and
        // PlayButton would otherwise do nothing.
        BtnPress = true;

        SoundAwake1[] go = FindObjectsOfType<SoundAwake1>();
        foreach (SoundAwake1 g in go)
        {

            if (BGSoundcount > 1)
            {
                Destroy(g);
            }
        }


        if (LevelSelect)
        {
            LevelSelect = false;
            PlayButton();
            ConsoliAds.Instance.ShowInterstitial(1);
        }
        else
        {
            if (ConsoliAds.Instance)
            {
                ConsoliAds.Instance.ShowInterstitial(0);
            }
        }
        // With the default of 1, a first run counts as on, and the value is then written back
        // explicitly.
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            PlayerPrefs.SetInt("Sound", 1);
            SoundButton.GetComponent<Image>().sprite = On;
            print(PlayerPrefs.GetInt("Sound") + "This is SoundStat");
        }
        else
        {
            SoundButton.GetComponent<Image>().sprite = Off;
            PlayerPrefs.SetInt("Sound", 0);
            print(PlayerPrefs.GetInt("Sound") + "This is SoundStat");
        }

        // Turning music off disables the whole background AudioSource component rather than
        // lowering its volume.
        if (PlayerPrefs.GetInt("Music", 1) == 0)
        {
            MusicButton.GetComponent<Image>().sprite = Off;
            PlayerPrefs.SetInt("Music", 0);
            print(PlayerPrefs.GetInt("Music") + "This is MusicStat");
            BGMusic.GetComponent<AudioSource>().enabled = false;
        }
        else
        {

            PlayerPrefs.SetInt("Music", 1);
            MusicButton.GetComponent<Image>().sprite = On;
            print(PlayerPrefs.GetInt("Music") + "This is Music");
            BGMusic.GetComponent<AudioSource>().enabled = true;
        }
       

        if (PlayerPrefs.GetInt("Quality", 1) == 1)
        {
            PlayerPrefs.SetInt("Quality", 1);
            QualityButton.GetComponent<Image>().sprite = On;
        }
        else
        {
            QualityButton.GetComponent<Image>().sprite = Off;
            PlayerPrefs.SetInt("Quality", 0);
        }

        ConsoliAds.Instance.ShowBanner(1);
    }

    /// <summary>
    /// Waits one second and then reopens the button latch.
    /// </summary>
    IEnumerator BtnSetting()
    {
        yield return new WaitForSeconds(1f);
        BtnPress = true;
    }

    public void SoundBtn()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            SoundButton.GetComponent<Image>().sprite = Off;
            PlayerPrefs.SetInt("Sound", 0);
            // When sound is switched off, BGMusic is marked to persist across scene loads.
            DontDestroyOnLoad(BGMusic);
        }
        else
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            SoundButton.GetComponent<Image>().sprite = On;
            PlayerPrefs.SetInt("Sound", 1);
        }
    }
    /// <summary>
    /// musicObject is the music source passed in by the button; it is stopped or played alongside BGMusic.
    /// </summary>
    public void MusicBtn(GameObject musicObject)
    {

        // Turning music off stops the passed source and disables BGMusic. Turning it on re-enables
        // BGMusic and plays the passed source. The click plays only when switching on, and only if
        // "Sound" is 1.
        if (PlayerPrefs.GetInt("Music", 1) == 1)
        {
            MusicButton.GetComponent<Image>().sprite = Off;
            PlayerPrefs.SetInt("Music", 0);
            musicObject.GetComponent<AudioSource>().Stop();
            print(PlayerPrefs.GetInt("Music") + "This is SoundStat");
            BGMusic.GetComponent<AudioSource>().enabled = false;

        }
        else
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            MusicButton.GetComponent<Image>().sprite = On;
            BGMusic.GetComponent<AudioSource>().enabled = true;

            PlayerPrefs.SetInt("Music", 1);

            musicObject.GetComponent<AudioSource>().Play();


        }

    }

    /// <summary>
    /// Only the stored value and the sprite change here; nothing in this method applies a rendering
    /// quality level.
    /// </summary>
    public void QualityBtn()
    {
        if (PlayerPrefs.GetInt("Quality", 1) == 1)
        {
            QualityButton.GetComponent<Image>().sprite = Off;
            PlayerPrefs.SetInt("Quality", 0);
        }
        else
        {
            if (PlayerPrefs.GetInt("Sound") == 1)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }
            QualityButton.GetComponent<Image>().sprite = On;
            PlayerPrefs.SetInt("Quality", 1);
        }
    }

    /// <summary>
    /// Reverses the opening done in ConfigurationBtnClicked: the pop-up tweens back and the play
    /// buttons tween in. It does not check the BtnPress latch.
    /// </summary>
    public void OKButtonConfig()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            gameObject.GetComponent<AudioSource>().Play();
        }
        ConfigurationPopUp.GetComponent<TweenPosition>().PlayReverse();
        for (int i = 0; i < PlayButtons.Length; i++)
        {
            PlayButtons[i].GetComponent<TweenPosition>().PlayForward();
        }
    }

    public void ConfigurationBtnClicked()
    {
        if (BtnPress)
        {
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }

            BtnPress = false;
            StartCoroutine(BtnSetting());
            ConfigurationPopUp.GetComponent<TweenPosition>().PlayForward();
            for (int i = 0; i < PlayButtons.Length; i++)
            {
                PlayButtons[i].GetComponent<TweenPosition>().PlayReverse();
            }
        }
    }

    /// <summary>
    /// Hides the play buttons at once and hands off to WaitForPlay. A second tap within one second
    /// is dropped by the latch.
    /// </summary>
    public void PlayButton()
    {
        if (BtnPress)
        {
            BtnPress = false;
            StartCoroutine(BtnSetting());
            for (int i = 0; i < PlayButtons.Length; i++)
            {
                PlayButtons[i].GetComponent<TweenPosition>().PlayReverse();
            }
            StartCoroutine(WaitForPlay());
            if (PlayerPrefs.GetInt("Sound", 1) == 1)
            {
                gameObject.GetComponent<AudioSource>().Play();
            }

        }
    }

    /// <summary>
    /// Timeline from the tap: after 1 s the level pop-up tweens in, and after 2.2 s the screen is
    /// logged and ads are requested. The finally block prints whether or not those calls throw.
    /// With no catch, an exception still ends the coroutine.
    /// </summary>
    IEnumerator WaitForPlay()
    {

        yield return new WaitForSeconds(1);
        LevelSelectPopUp.GetComponent<TweenPosition>().PlayForward();
        yield return new WaitForSeconds(1.2f);
        try
        {
            ConsoliAds.Instance.LogScreen("Level Selection");

            ConsoliAds.Instance.ShowInterstitial(1);
            ConsoliAds.Instance.ShowBanner(1);
        }
        finally
        {

            print("Call Ads for Level Selection");
        }




    }

    /// <summary>
    /// Like Rate and PPBTn, it plays the click if sound is on and then opens a fixed address with
    /// Application.OpenURL.
    /// </summary>
    public void More()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {

            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Games");

    }

    public void Rate()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {

            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ps.gangsterescape.policechase");

    }
    public void PPBTn()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {

            gameObject.GetComponent<AudioSource>().Play();
        }
        Application.OpenURL("http://www.samplegames.example/privacy.html");

    }
    /// <summary>
    /// Time.time is the seconds since the app started, so the logged text carries the session
    /// length.
    /// </summary>
    void OnApplicationQuit()
    {
        ConsoliAds.Instance.LogScreen("GangsterEscapePoliceChase :Application ending after " + Time.time + " seconds");
    }
    /// <summary>
    /// Quit confirmation object shown and hidden by AppExitClicked.
    /// </summary>
    public GameObject appExitPopUp;

    /// <summary>
    /// senderParam comes from the button setup. "popup" shows an ad and the prompt, "Yes" quits,
    /// "No" hides the prompt, and any other value does nothing.
    /// </summary>
    public void AppExitClicked(string senderParam)
    {
        // Matching is exact and case-sensitive, so "yes" falls to default and does nothing.
        switch (senderParam)
        {

            case "popup":
                if (ConsoliAds.Instance)
                {
                    ConsoliAds.Instance.ShowInterstitial(8);
                }
                appExitPopUp.SetActive(true);
                break;
            case "Yes":
                Application.Quit();
                break;
            case "No":
                appExitPopUp.SetActive(false);
                break;
            default:
                break;
        }
    }
}
