using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one shared state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs and their branches, run through the start's scene and button presses.</summary>
public class JobTests
{
    const string Android = "Android call: com.unity3d.player.UnityPlayer.currentActivity.chaping()";
    const string Interstitial = "Interstitial shown: ca-app-pub-3940256099942544/1033173712";
    const string Rewarded = "Rewarded video shown: ca-app-pub-3940256099942544/5224354917";
    const string UnityAds = "Unity Ads video shown";
    /// <summary>
    /// All console output lands here once the constructor redirects it, and only Press clears it.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>Each test starts with no saved PlayerPrefs, no kept object and every ad filled.</summary>
    public JobTests()
    {
        if (donotdestroyonload.d != null) UnityEngine.Object.Destroy(donotdestroyonload.d.gameObject);
        donotdestroyonload.d = null;
        // With the file gone, GetInt gives 0 for every key until a test sets one.
        PlayerPrefs.DeleteAll();
        // With no variable, NoFill finds no kind, so every ad fills.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);
        // xUnit makes a new instance per test, so each test points the console at its own writer.
        Console.SetOut(output);
    }

    /// <summary>Starts the game, then returns the lines that the button presses print.</summary>
    string[] Play(params string[] lines)
    {
        Game.Start();
        return Press(lines);
    }

    string[] Press(params string[] lines)
    {
        // Drops what Game.Start or earlier presses printed.
        output.GetStringBuilder().Clear();
        foreach (string line in lines) Game.Press(line);
        return Lines();
    }

    /// <summary>
    /// RemoveEmptyEntries drops the empty piece after the last newline.
    /// </summary>
    string[] Lines() => output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

    /// <summary>The ads shown by the presses, with a rewarded ad loaded first.</summary>
    string[] AdsShown(string noFill, params string[] lines)
    {
        Environment.SetEnvironmentVariable("ADS_NO_FILL", noFill);
        // The rewarded ad counts as loaded at once; its loaded event prints in the frame after
        // this press and is cleared before the counted presses.
        Play("AdScript.LoadRewardedAd");
        // Keeps ad lines and drops the event log lines.
        return Press(lines).Where(l => l.Contains(" shown")).ToArray();
    }

    [Fact]
    public void AdStartUpInitialisesBothNetworksAndShowsTheTopBanner()
    {
        Game.Start();
        string[] shown = Lines();
        // Expects the static adScript to be the AdScript component in the scene.
        Assert.Same(UnityEngine.Object.FindObjectOfType(typeof(AdScript)), AdScript.adScript);
        Assert.Equal("AdMob initialised: ca-app-pub-3940256099942544~3347511713", shown[0]);
        Assert.Equal("Unity Ads initialised: 1234567, test mode True", shown[1]);
        // The banner count is static and never reset, so its number depends on earlier tests.
        Assert.Matches(@"^Banner #\d+ \(Banner at Top, ca-app-pub-3940256099942544/6300978111\) shown$", shown[2]);
    }

    [Theory]
    [InlineData("TopLeft", "(Banner at TopLeft,")]
    [InlineData("TopCenter", "(Banner at Top,")]
    [InlineData("TopRight", "(Banner at TopRight,")]
    [InlineData("BottomLeft", "(MediumRectangle at BottomLeft,")]
    [InlineData("BottomRight", "(MediumRectangle at BottomRight,")]
    [InlineData("BottomCenter", "(MediumRectangle at Bottom,")]
    [InlineData("SmartBanner", "(SmartBanner at TopSmart,")]
    [InlineData("Middle", null)]
    public void ShowBannerReplacesTheSharedBannerByName(string name, string banner)
    {
        // shown[0] is the start-up banner being removed; "Middle" is expected to remove it and
        // show nothing, and "TopCenter" maps to AdPosition.Top.
        string[] shown = Play("AdScript.ShowBanner " + name);
        Assert.Matches(@"^Banner #\d+ \(Banner at Top, .*\) removed$", shown[0]);
        Assert.Equal(banner == null ? 1 : 2, shown.Length);
        if (banner != null) Assert.Contains(banner, shown[1]);
    }

    [Fact]
    public void EachSlotRemovesOnlyItsOwnNewestBanner()
    {
        // The last press reloads the top-right slot with a MediumRectangle at Bottom, so removing
        // that slot expects the new banner.
        Play("AdScript.ShowTopRightBanner", "AdScript.ShowTopLeftBanner", "AdScript.ShowSmartBanner",
            "AdScript.ShowBottomLeftBanner", "AdScript.ShowBottomRightBanner", "AdScript.ShowTopCenterBanner",
            "AdScript.LoadTopRightBannerAD MediumRectangle Bottom");
        (string remove, string banner)[] slots =
        {
            ("RemoveTopRightBanner", "(MediumRectangle at Bottom,"), ("RemoveTopLeft", "(Banner at TopLeft,"),
            ("RemoveTopSmartBanner", "(SmartBanner at TopSmart,"), ("RemoveBottomLeft", "(MediumRectangle at BottomLeft,"),
            ("RemoveBottomRight", "(MediumRectangle at BottomRight,"), ("RemoveTopCenter", "(Banner at Top,"),
        };
        foreach (var slot in slots)
            Assert.Contains(slot.banner, Assert.Single(Press("AdScript." + slot.remove)));
    }

    [Fact]
    public void WatchedRewardedVideoAdds1000CoinsAndLoadsAnother()
    {
        PlayerPrefs.SetInt("mm", 250);
        string[] shown = Play("AdScript.LoadRewardedAd", "AdScript.ShowRewardedVideo");
        Assert.Equal(new[]
        {
            "HandleRewardedAdLoaded event received", Rewarded, "HandleRewardedAdOpening event received",
            "HandleRewardedAdRewarded event received for 10 coins", "Congratulation You Recevie 1000 Coins",
            "HandleRewardedAdClosed event received", "HandleRewardedAdLoaded event received",
        }, shown);
        Assert.Equal(1250, PlayerPrefs.GetInt("mm"));
        Assert.False(AdScript.adScript.IsInvoking("CheckRewardedVideoLoaded"));
    }

    [Fact]
    public void UnfilledRewardedVideoIsCheckedAgainThroughInvoke()
    {
        // Loading sets IsLoaded false at once, so ShowRewardedVideo shows nothing; the failure
        // event prints a frame later.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "rewarded");
        string[] shown = Play("AdScript.LoadRewardedAd", "AdScript.ShowRewardedVideo");
        Assert.Equal(new[] { "HandleRewardedAdFailedToLoad event received with message: No fill" }, shown);
        Assert.True(AdScript.adScript.IsInvoking("CheckRewardedVideoLoaded"));
        Assert.Equal(0, PlayerPrefs.GetInt("mm"));
    }

    [Theory]
    [InlineData(null, Interstitial)]
    [InlineData("interstitial", Rewarded)]
    [InlineData("interstitial,rewarded", UnityAds)]
    [InlineData("interstitial,rewarded,unity", null)]
    public void LevelCompleteShowsTheFirstLoadedAdAndLoadsANewOne(string noFill, string ad)
    {
        string[] shown = AdsShown(noFill, "AdScript.ShowAdOnLevelCompleteOrPause", "AdScript.ShowAdOnLevelCompleteOrPause");
        Assert.Equal(ad == null ? new string[0] : new[] { ad, ad }, shown);
    }

    [Fact]
    public void BeforeAnyRewardedLoadLevelCompleteFallsBackToUnityAdsAndNoVideoShows()
    {
        // No rewarded load has been pressed, so after an unfilled interstitial the fallback is
        // expected to reach Unity Ads and the video press to show nothing.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "interstitial");
        Assert.Equal(new[] { UnityAds }, Play("AdScript.ShowAdOnLevelCompleteOrPause", "AdScript.ShowRewardedVideo"));
    }

    [Theory]
    [InlineData(null, Interstitial)]
    [InlineData("interstitial", UnityAds)]
    public void LevelFailShowsInterstitialElseUnityAdsButNoRewarded(string noFill, string ad)
    {
        string press = "AdScript.ShowAdLevelFailORExitORLoading";
        // A rewarded ad is loaded by AdsShown, yet none is expected.
        Assert.Equal(new[] { ad, ad }, AdsShown(noFill, press, press));
    }

    [Theory]
    [InlineData(null, "AdScript.ShowInterstitial", Interstitial)]
    [InlineData("interstitial", "AdScript.ShowInterstitial", null)]
    [InlineData(null, "AdScript.ShowUnityAD", UnityAds)]
    [InlineData("unity", "AdScript.ShowUnityAD", null)]
    public void OneNetworkShowsItsAdOnlyWhenLoaded(string noFill, string press, string ad)
    {
        Assert.Equal(ad == null ? new string[0] : new[] { ad, ad }, AdsShown(noFill, press, press));
    }

    [Theory]
    [InlineData(4, "Level2", "Level3", "Level4")]
    [InlineData(0)]
    public void SavedUnlockLevelEnablesTheButtonsUpToIt(int unlockLevel, params string[] buttons)
    {
        // Row 0 saves nothing, and the missing key reads as 0.
        if (unlockLevel != 0) PlayerPrefs.SetInt("UnlockLevel", unlockLevel);
        Play();
        // FindObjectsOfType follows creation order, so Level2 to Level10 come in order and the
        // sequence comparison holds.
        var enabled = UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Where(b => b.interactable);
        Assert.Equal(buttons, enabled.Select(b => b.gameObject.name));
    }

    [Theory]
    [InlineData(3, 0, 3)]
    [InlineData(3, 3, 3, "Level3 interactable: True")]
    [InlineData(11, 0, 5)]
    public void PickingALevelSavesItAndLoadsScene1(int x, int unlockLevel, int levelNumber, params string[] enabled)
    {
        PlayerPrefs.SetInt("LevelNumber", 5);
        PlayerPrefs.SetInt("UnlockLevel", unlockLevel);
        string[] shown = Play("LevelsManager.LevelSelection " + x);
        Assert.Equal(levelNumber, PlayerPrefs.GetInt("LevelNumber"));
        // Scene 1 has no builder, so after the pending load in Frame only the kept AdManager
        // remains.
        Assert.Equal(new[] { Android }.Concat(enabled).Append("Scene 1 loaded: AdManager"), shown);
    }

    [Fact]
    public void PlayShowsTheLevelPanelAndCallsAndroid()
    {
        // The panel prints because SetActive runs outside loading.
        Assert.Equal(new[] { "LevelPanel shown", Android }, Play("Mainmenu.PLaymenu"));
        Assert.True(((Mainmenu)UnityEngine.Object.FindObjectOfType(typeof(Mainmenu))).levelSelectionPanel.activeSelf);
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheAndroidUrls()
    {
        // The URLs are those set into Mainmenu by BuildMenu.
        Assert.Equal(new[]
        {
            "URL opened: https://play.google.com/store/apps/developer?id=Example",
            "URL opened: market://details?id=com.example.game",
        }, Play("Mainmenu.Moregames", "Mainmenu.RateUs"));
    }

    [Fact]
    public void ExitPanelShowsHidesAndYesQuits()
    {
        // Tests never run Main, so nothing handles quitting and Quit only prints.
        Assert.Equal(new[] { "ExitPanel shown", "ExitPanel hidden", "Quit" },
            Play("Mainmenu.Exitgame", "Mainmenu.No", "Mainmenu.Yes"));
    }

    [Fact]
    public void KeptObjectSurvivesSceneLoadsAndALaterCopyIsDestroyed()
    {
        Play();
        donotdestroyonload first = donotdestroyonload.d;
        // Each LoadScene is pending until the Frame after its press; reloading scene 0 builds a
        // second AdManager next to the kept one.
        string[] shown = Press("SceneManager.LoadScene 1", "SceneManager.LoadScene 0");
        Assert.Contains("Scene 1 loaded: AdManager", shown);
        Assert.Contains("Occur", shown);
        // Expects the later copy gone and the first one left.
        Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(donotdestroyonload))));
    }
}
