using UnityEngine;

public class ConsoliPELDERIXUtills
{
    private static string fullClassName = "com.pelderix.consoligssutils.Utills";
    private static string mainActivityClassName = "com.unity3d.player.UnityPlayerNativeActivity";

    public static void showExitAd()
	{
        AndroidJavaClass UnityPlayer = new AndroidJavaClass(fullClassName);
        if (UnityPlayer != null)
        {
            UnityPlayer.CallStatic("showExitDialog");
            UnityPlayer.Dispose();
        }
        if (!areAdsRemoved())
            ConsoliAds.Instance.ShowInterstitial(0);
        else
            Debug.Log("Ads Are Removed. No Ads will be Shown.");

    }
    public static void removeAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
		ConsoliAds.Instance.hideAllAds();
		ConsoliAds.Instance.HideBanner();
    }
    private static bool areAdsRemoved()
    {
        int prefsRemoveAds = PlayerPrefs.GetInt("RemoveAds", 0);
        if (prefsRemoveAds == 1)

            return true;
        return false;
    }
    public static void showAd(int index)
    {
        if (!areAdsRemoved())
            ConsoliAds.Instance.ShowInterstitial(index);
        else
            Debug.Log("Ads Are Removed. No Ads will be Shown.");
    }
    public static void showBanner()
    {
        if (!areAdsRemoved())
            ConsoliAds.Instance.ShowBanner(0);
        else
            Debug.Log("Ads Are Removed. Banner Ad will be Shown.");
    }
    public static void hideBanner()
	{
		Debug.Log ("Hiding Banner in Utils.");
        ConsoliAds.Instance.HideBanner();
    }
    public static void showRewardedVideo()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(4))
        {
            ConsoliAds.Instance.ShowRewardedVideo(4);
        }
        else
        {
			AndroidJavaClass UnityPlayer = new AndroidJavaClass (fullClassName);
			if (UnityPlayer != null) 
			{
				UnityPlayer.CallStatic ("showToast","No Video is Availble, Please Try Later.");
				UnityPlayer.Dispose ();
			}
        }
    }
    public static void openRateApp()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    public static void sendFeedbackEmail()
    { // get game name / package and platform

        string text = "Please Type Your Feedback Below";
        string sub = MyEscapeURL("Issues With: " + Application.productName + " Platform: " + Application.platform);
        text = MyEscapeURL(text);

        Application.OpenURL("mailto:" + ConsoliAds.Instance.SupportEmail() + "?subject=" + sub + "&body=" + text);
    }
    public static string MyEscapeURL(string url)
    {
#if UNITY_WINRT
		return WWW.EscapeURL(url).Replace("+"," ");
#else
        return WWW.EscapeURL(url).Replace("+", "%20");
#endif
    }

    public static void logScreen(string screenName)
    {
		try {
			try {
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent(screenName, 1);
			} catch (System.Exception excep1) {
			}
			Debug.Log("GAMEANALYTICS Loged");
			try{
				UnityEngine.Analytics.Analytics.CustomEvent(screenName);
			}catch(System.Exception excep2){
			}
			Debug.Log("UNITYANALYTICS Loged");
		} catch (System.Exception excep) {
			Debug.Log("Error While Loging Screen::" + excep);
		}
    }
}
