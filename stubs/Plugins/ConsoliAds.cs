// Stand-in for the ConsoliAds ad service: a singleton kept across scene loads that prints the ads it would show.
// A rewarded video plays at once when one is available and then raises onRewardedVideoCompleted.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoCompleted;
    public bool rewardedVideoAvailable = true;
    public string rateUsURL, supportEmail;

    void Awake()
    {
        if (Instance && Instance != this) { Destroy(gameObject); return; }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial(int sceneIndex) => print("Ad: interstitial " + sceneIndex);
    public void ShowBanner(int sceneIndex) => print("Ad: banner " + sceneIndex);
    public void HideBanner() => print("Ad: banner hidden");
    public void hideAllAds() => print("Ad: all ads hidden");
    public void LogScreen(string screenName) => print("Ad screen: " + screenName);
    public bool IsRewardedVideoAvailable(int sceneIndex) => rewardedVideoAvailable;
    public void ShowRewardedVideo(int sceneIndex)
    {
        print("Ad: rewarded video " + sceneIndex);
        onRewardedVideoCompleted?.Invoke();
    }
    public string RateUsURL() => rateUsURL;
    public string SupportEmail() => supportEmail;
}
