/*
 * Drives the main menu through the shared Play harness, which resets the engine, saved preferences
 * and static state before each test and captures what the game prints. Each test seeds PlayerPrefs
 * where needed, starts the menu with Menu(), plays tap, wait and look commands through Do, and
 * checks the returned text, sprite names, saved values or found objects. Timing matters
 * throughout, because waits must clear fixed delays such as the one-second tap window and the
 * loading bar. The cross-promotion tests point WWW_HOSTS at a local Python HTTP server or at an
 * unused port, and clear it in finally so later tests start without it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Reads the sprite name on a named object's Image; the settings tests read each On/Off state
    /// this way, and nothing here checks for a missing object.
    /// </summary>
    static string Sprite(string button) => GameObject.Find(button).GetComponent<Image>().sprite.name;

    [Fact]
    public void SettingsAreRestoredAndFlipped()
    {
        // Saving Music as 0 before the menu starts is why the first check expects Music Off and a
        // disabled BGsound source while Sound and Quality read On.
        PlayerPrefs.SetInt("Music", 0);
        Menu();
        var music = Find("BGsound").GetComponent<AudioSource>();
        Do("tap Settings", "wait 1");
        Assert.Equal(("On", "Off", "On"), (Sprite("Sound"), Sprite("Music"), Sprite("Quality")));
        Assert.False(music.enabled);
        // Each tap flips one setting, so all three states invert and the saved ints follow: Sound
        // 0, Music 1, Quality 0.
        Do("tap Sound", "tap Music", "tap Quality");
        Assert.Equal(("Off", "On", "Off"), (Sprite("Sound"), Sprite("Music"), Sprite("Quality")));
        Assert.Equal((0, 1, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Quality")));
        Assert.True(music.enabled && music.isPlaying);
        // A second Music tap stops the music again; this is checked through isPlaying rather than
        // enabled.
        Do("tap Music");
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void PlaySlidesInLevelSelectionAfterASecond()
    {
        Menu();
        // At 0.9 seconds the level list must not show yet; after a further 1.5 seconds (2.4 in
        // total) it has replaced the Play button.
        Do("tap Play", "wait 0.9");
        Assert.DoesNotContain("[Level1]", Do("look"));
        var said = Do("wait 1.5");
        var screen = Do("look");
        Assert.Contains("[Level1]", screen);
        Assert.DoesNotContain("[Play]", screen);
        // Opening level selection must log the screen name and show interstitial 1 and banner 1.
        Assert.Contains("Ad screen: Level Selection", said);
        Assert.Contains("Ad: interstitial 1", said);
        Assert.Contains("Ad: banner 1", said);
    }

    [Fact]
    public void SettingsPopupOpensAndOkClosesIt()
    {
        Menu();
        Do("tap Settings", "wait 1");
        Assert.Contains("[Sound]", Do("look"));
        Do("tap OK", "wait 1");
        var screen = Do("look");
        Assert.DoesNotContain("[Sound]", screen);
        Assert.Contains("[Play]", screen);
    }

    [Fact]
    public void TapWithinASecondOfTheLastIsIgnored()
    {
        Menu();
        // Play is tapped right after Settings, inside the one-second window, so level selection is
        // still absent 2.5 seconds later.
        Do("tap Settings", "tap Play", "wait 2.5");
        Assert.DoesNotContain("[Level1]", Do("look"));
    }

    [Fact]
    public void ExitPromptOpensHidesAndQuits()
    {
        Menu();
        Do("tap Exit");
        Assert.Contains("[Yes]", Do("look"));
        Do("tap No");
        Assert.DoesNotContain("[Yes]", Do("look"));
        // Tapping Yes must set Engine.quit and print the quit message.
        Do("tap Exit", "tap Yes");
        Assert.True(Engine.quit);
        Assert.Contains("Application ending after", Output);
    }

    [Fact]
    public void ExitPromptIgnoresAnUnknownChoice()
    {
        Menu();
        Do("tap Exit");
        // Calling the handler directly with a value that is neither choice must leave the popup
        // open and the app running.
        Find("MainMenu").GetComponent<MainMenuController>().AppExitClicked("Maybe");
        Assert.True(Find("ExitPopup"));
        Assert.False(Engine.quit);
    }

    [Fact]
    public void StoreLinksOpenTheirAddresses()
    {
        Menu();
        // Each link button logs one OpenURL; the Rate link is checked only up to its id= prefix.
        var said = Do("tap More", "tap Rate", "tap Privacy");
        Assert.Contains("OpenURL: https://play.google.com/store/apps/developer?id=Sample+Games", said);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", said);
        Assert.Contains("OpenURL: http://www.samplegames.example/privacy.html", said);
    }

    [Fact]
    public void PickedLevelLoadsAfterTheLoadingBar()
    {
        // With UnlockedLevel at 3, Level3 is interactable and its first child is hidden, while
        // tapping Level4 only logs that it is locked.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        PlayerPrefs.SetInt("Music", 0);
        Menu();
        Do("tap Play", "wait 2");
        Assert.True(Find("Level3").GetComponent<Button>().interactable);
        Assert.False(Find("Level3").transform.GetChild(0).gameObject.activeSelf);
        Assert.Contains("Level4 is locked", Do("tap Level4"));
        // Four seconds after the pick, CurrentLevel is saved and the bar fill lies between 0.001
        // and 0.2; after another 8.5 seconds GM is still null, and it appears within the next 0.5
        // seconds together with interstitial 2.
        Do("tap Level3", "wait 4");
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.InRange(Find("LoadingBar").GetComponent<Image>().fillAmount, 0.001f, 0.2f);
        Do("wait 8.5");
        Assert.Null(GM);
        Assert.Contains("Ad: interstitial 2", Do("wait 0.5"));
        Assert.Equal(3, GM.CurrentLevel);
        // BGsound must exist in the loaded level even though Music was saved as 0.
        Assert.True(Find("BGsound"));
    }

    [Fact]
    public void LevelButtonsFollowTheSavedUnlockAndBackIgnoresASecondTap()
    {
        Menu();
        Do("tap Play", "wait 2");
        Assert.True(Find("Level1").GetComponent<Button>().interactable);
        Assert.False(Find("Level2").GetComponent<Button>().interactable);
        Assert.True(Find("Level2").transform.GetChild(0).gameObject.activeSelf);
        // The Level1 tap comes right after Back, inside the ignored window, so CurrentLevel keeps
        // its default 0 and the menu's Play button returns.
        Do("tap Back", "tap Level1", "wait 2");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("[Play]", Do("look"));
    }

    [Fact]
    public void SuccessUnlocksTheNextLevelAndTheMenuOpensLevelSelection()
    {
        // Loads level 3 through the menu with UnlockedLevel 3; reaching EndPoint completes it and
        // raises UnlockedLevel to 4.
        Level(3, unlocked: 3);
        Do("go EndPoint", "wait 1");
        Assert.Contains("Level Complete", Do("look"));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));
        // Menu on the completion screen returns straight to level selection, with Level4 now
        // interactable.
        Do("tap Menu", "wait 2");
        Assert.Contains("[Level4]", Do("look"));
        Assert.True(Find("Level4").GetComponent<Button>().interactable);
    }

    [Fact]
    public void CrossPromotionShowsTheOtherPackagesAndCountsThem()
    {
        // Binding port 0 lets the system pick a free port, which is read and then released so the
        // Python server can bind it.
        var listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        var port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "stubs", "promo"))) root = Path.GetDirectoryName(root);
        var server = Process.Start(new ProcessStartInfo("python3", $"-u -m http.server --bind 127.0.0.1 {port} --directory {Path.Combine(root, "stubs", "promo")}") { RedirectStandardError = true, RedirectStandardOutput = true });
        var log = new System.Text.StringBuilder();
        // http.server logs each request on stderr, so those lines are collected under a lock for
        // the request checks below.
        server.ErrorDataReceived += (_, e) => { lock (log) log.AppendLine(e.Data); };
        server.BeginErrorReadLine();
        try
        {
            // Polls the port up to 100 times, 50 ms apart, until the server accepts a connection.
            for (var tries = 0; tries < 100; tries++) try { new TcpClient("127.0.0.1", port).Dispose(); break; } catch (SocketException) { System.Threading.Thread.Sleep(50); }
            // Maps the promo host name to the local server for the game's web requests.
            Environment.SetEnvironmentVariable("WWW_HOSTS", "promo.example=127.0.0.1:" + port);
            Menu();
            // The promo image alternates between the two other packages every 3 seconds, with the
            // first shown after about 3.1 seconds.
            Assert.Contains("(com.samplegames.citydrive.png)", Do("wait 3.1", "look"));
            Assert.Contains("(com.samplegames.skyrace.png)", Do("wait 3", "look"));
            Assert.Contains("OpenURL: http://play.google.com/store/apps/details?id=com.samplegames.skyrace", Do("tap CrossPromo"));
            Assert.Contains("(com.samplegames.citydrive.png)", Do("wait 3", "look"));
            // The extra game wait and the real sleep give the reports time to reach the server log
            // before it is read.
            Do("wait 3");
            System.Threading.Thread.Sleep(300);
            string seen;
            lock (log) seen = log.ToString();
            // Exactly two requests carry impression=1: one reports the citydrive impression, one
            // reports a skyrace click, and none name this game's own package.
            Assert.Equal(2, seen.Split("impression=1").Length - 1);
            Assert.Contains("package_id=com.samplegames.citydrive&click=0&impression=1", seen);
            Assert.Contains("package_id=com.samplegames.skyrace&click=1&impression=0", seen);
            Assert.DoesNotContain("package_id=" + Scenes.Package, seen);
        }
        finally
        {
            Environment.SetEnvironmentVariable("WWW_HOSTS", null);
            server.Kill();
        }
    }

    [Fact]
    public void CrossPromotionWithoutAServerShowsNothing()
    {
        // Points the promo host at port 1, where no server is started, so the fetch prints an
        // error and no CrossPromo object appears.
        Environment.SetEnvironmentVariable("WWW_HOSTS", "promo.example=127.0.0.1:1");
        try
        {
            Menu();
            Assert.Contains("Error .. ", Output);
            Assert.DoesNotContain("CrossPromo", Do("wait 4", "look"));
        }
        finally { Environment.SetEnvironmentVariable("WWW_HOSTS", null); }
    }

    [Fact]
    public void PurchaseIsAnsweredUnpaid()
    {
        Menu();
        // Unless answerPaid is set, the purchase is answered unpaid, so it fails and RemoveAds
        // keeps its default 0.
        Assert.Contains("Purchase failed: remove_ads", Do("tap RemoveAds"));
        Assert.Equal(0, PlayerPrefs.GetInt("RemoveAds"));
    }

    [Fact]
    public void PaidPurchaseRemovesAdsUnknownSkuIsLoggedAndRestoreIsNotSupported()
    {
        Menu();
        // Switches the purchase answer to paid; Restart sets it back to false for the next test.
        StandardPurchasingModule.answerPaid = true;
        Assert.Contains("Purchase successful: remove_ads", Do("tap RemoveAds"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        var caller = Find("RemoveAds").GetComponent<RemoveAdsPurchase>();
        // An unknown SKU and a restore request are checked only through the failure lines they
        // print.
        PELDERIXInAppPurchases.PurchaseItem("no_such_sku", caller);
        Assert.Contains("BuyProductID: FAIL. Not purchasing product", Output);
        PELDERIXInAppPurchases.restorePurchases(caller);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", Output);
    }

    [Fact]
    public void AdUtilitiesReachTheAdService()
    {
        Menu();
        // Output is sliced from this length so that only lines printed by the calls below are
        // searched.
        var start = Output.Length;
        ConsoliPELDERIXUtills.showAd(3);
        ConsoliPELDERIXUtills.showBanner();
        ConsoliPELDERIXUtills.showExitAd();
        ConsoliPELDERIXUtills.showRewardedVideo();
        ConsoliPELDERIXUtills.openRateApp();
        ConsoliPELDERIXUtills.sendFeedbackEmail();
        ConsoliPELDERIXUtills.logScreen("Shop");
        var said = Output.Substring(start);
        // Only the presence of each line is checked, not its order or which call printed it.
        foreach (var line in new[] { "Ad: interstitial 3", "Ad: banner 0", "showExitDialog()", "Ad: interstitial 0", "Ad: rewarded video 4",
            "OpenURL: https://play.google.com/store/apps/details?id=" + Scenes.Package,
            "OpenURL: mailto:support@samplegames.example?subject=Issues%20With%3a%20Game%20Platform%3a%20LinuxPlayer&body=Please%20Type%20Your%20Feedback%20Below",
            "GameAnalytics design event: Shop 1", "Analytics event: Shop" })
            Assert.Contains(line, said);
    }

    [Fact]
    public void RemovedAdsAreNotShownAndNoVideoShowsAToast()
    {
        Menu();
        ConsoliPELDERIXUtills.removeAds();
        // After removeAds, and with no rewarded video available, no call may print an ad line; the
        // removal notice and a toast appear instead.
        Find("ConsoliAds").GetComponent<ConsoliAds>().rewardedVideoAvailable = false;
        var start = Output.Length;
        ConsoliPELDERIXUtills.showAd(3);
        ConsoliPELDERIXUtills.showBanner();
        ConsoliPELDERIXUtills.showRewardedVideo();
        var said = Output.Substring(start);
        Assert.DoesNotContain("Ad: ", said);
        Assert.Contains("Ads Are Removed", said);
        Assert.Contains("showToast(No Video is Availble, Please Try Later.)", said);
    }
}
