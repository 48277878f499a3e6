/*
 * Manages ads from two networks for a Unity scene: Google Mobile Ads banners, interstitials and
 * rewarded ads, with Unity Ads as a fallback. Awake sets the shared static instance, initializes
 * both networks, preloads an interstitial and shows a top banner in the general bannerView slot.
 * Banners live in seven separate BannerView fields, and the public Show, Load and Remove wrappers
 * each route to the Request_ method or Destroy call for one field. The full-screen Show methods
 * check readiness in a fixed order, and after showing a Google ad they request the next one at
 * once.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class AdScript : MonoBehaviour
{
    /// <summary>
    /// Seven independent slots: bannerView is shared by Awake, BannerRequest, ShowBanner,
    /// LoadBannerAD and RemoveBanner, while each other field has its own Request_, Load and Remove
    /// methods.
    /// </summary>
    private BannerView bannerView , TopRightBannerView , TopLeftBannerView , TopSmartBannerView,BottomLeftBannerView,BottomRightBannerView,TopCenterBannerView;
    private InterstitialAd interstitalAd;
    private RewardedAd rewardedAds;


    [SerializeField] private string app_ID;
    [SerializeField] private string BannerAD_ID;
    [SerializeField] private string Interstitial_ID;
    [SerializeField] private string RewardedAds_ID;
    [SerializeField] private string Unity_AD_ID;
    /// <summary>
    /// Set in Awake to the instance that ran Awake most recently, so other scripts can call the ad
    /// methods without holding a reference.
    /// </summary>
    public static AdScript adScript;
    public  static bool isAd;
    /// <summary>
    /// When true, Awake replaces the banner, interstitial and rewarded IDs with fixed values, and
    /// Unity Ads is initialized in test mode.
    /// </summary>
    public bool TestAD;
    void Awake()
    {
        if(TestAD == true)
        {
            BannerAD_ID = "ca-app-pub-3940256099942544/6300978111";
            Interstitial_ID = "ca-app-pub-3940256099942544/1033173712";
            RewardedAds_ID = "ca-app-pub-3940256099942544/5224354917";
        }
        adScript = this;
        // Both networks are initialized before any ad is requested below, and Unity Ads receives
        // TestAD as its test-mode flag.
        MobileAds.Initialize(app_ID);
        Advertisement.Initialize(Unity_AD_ID, TestAD);
        // No rewarded ad is created here, so none is shown until LoadRewardedAd runs.
        LoadInterstitialAds();
        // This starting banner is the one ShowBanner removes before placing its own.
        LoadBannerAD(AdSize.Banner,AdPosition.Top);

    }

    /// <summary>
    /// Acts only on the exact string top_right_MediumRectangle, creating a medium rectangle at the
    /// top right in the bannerView slot; any other string leaves every banner as it is.
    /// </summary>
    void BannerRequest(string pleacement)
    {
        if (pleacement == "top_right_MediumRectangle")
        {
            bannerView = new BannerView(BannerAD_ID, AdSize.MediumRectangle, AdPosition.TopRight);
            AdRequest request = new AdRequest.Builder().Build();
            bannerView.LoadAd(request);
        }
    }

    /// <summary>
    /// The Show*Banner methods fix size and position per slot: the top-left, top-right and
    /// top-center slots use the standard banner, the bottom corners a medium rectangle and the
    /// smart slot the smart size.
    /// </summary>
    public void ShowTopRightBanner()
    {
        Request_Top_Right_Banner(AdSize.Banner, AdPosition.TopRight);
    }
    public void ShowTopLeftBanner()
    {
        Request_TopLeft_Banner(AdSize.Banner, AdPosition.TopLeft);
    }
    public void ShowSmartBanner()
    {
        Request_TopSmart_Banner(AdSize.SmartBanner, AdPosition.TopSmart);
    }
    public void ShowBottomLeftBanner()
    {
        Request_BottomLeft(AdSize.MediumRectangle,AdPosition.BottomLeft);
    }
    public void ShowBottomRightBanner()
    {
        Request_BottomRight(AdSize.MediumRectangle, AdPosition.BottomRight);
    }
    public void ShowTopCenterBanner()
    {
        Request_TopCenter_Banner(AdSize.Banner, AdPosition.Top);
    }


    /// <summary>
    /// Replaces the bannerView slot with the layout named by name, compared exactly and
    /// case-sensitively, so an unknown name such as "topleft" only removes the current banner. For
    /// example, "BottomCenter" gives a medium rectangle at the bottom. RemoveBanner runs first and
    /// relies on bannerView being set, which Awake ensures.
    /// </summary>
    public void ShowBanner(string name)
    {
        RemoveBanner();
        if(name == "TopLeft")
        {
            LoadBannerAD(AdSize.Banner, AdPosition.TopLeft);
        }
        if(name == "TopCenter")
        {
            LoadBannerAD(AdSize.Banner, AdPosition.Top);
        }
        if(name == "TopRight")
        {
            LoadBannerAD(AdSize.Banner, AdPosition.TopRight);
        }
        if(name == "BottomLeft")
        {
            LoadBannerAD(AdSize.MediumRectangle, AdPosition.BottomLeft);
        }
        if(name == "BottomRight")
        {
            LoadBannerAD(AdSize.MediumRectangle, AdPosition.BottomRight);
        }
        if (name == "BottomCenter")
        {
            LoadBannerAD(AdSize.MediumRectangle, AdPosition.Bottom);
        }
        if(name == "SmartBanner")
        {
            LoadBannerAD(AdSize.SmartBanner, AdPosition.TopSmart);
        }

    }



    #region Banners 
    /// <summary>
    /// Each Request_ method destroys the view already in its field before replacing it, so a slot
    /// holds at most one banner.
    /// </summary>
    public void Request_Banner(AdSize adSize, AdPosition pos)
    {
        // Destroying before reassigning removes the old native view; without it the old banner
        // would stay on screen with no field left to reach it.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView(BannerAD_ID, adSize, pos);
        AdRequest requests = new AdRequest.Builder().Build();
        bannerView.LoadAd(requests);
    }
    void Request_TopLeft_Banner(AdSize adSize, AdPosition pos)
    {
        if (TopLeftBannerView != null) TopLeftBannerView.Destroy();
        TopLeftBannerView = new BannerView(BannerAD_ID, adSize, pos);
        AdRequest requests = new AdRequest.Builder().Build();
        TopLeftBannerView.LoadAd(requests);
    }
    void Request_BottomLeft(AdSize adSize, AdPosition pos)
    {
        if (BottomLeftBannerView != null) BottomLeftBannerView.Destroy();
        BottomLeftBannerView = new BannerView(BannerAD_ID, adSize, pos);
        AdRequest requests = new AdRequest.Builder().Build();
        BottomLeftBannerView.LoadAd(requests);
    }
    void Request_Top_Right_Banner(AdSize adSize,AdPosition pos)
    {
        if (TopRightBannerView != null) TopRightBannerView.Destroy();
        TopRightBannerView = new BannerView(BannerAD_ID,adSize,pos);
        AdRequest requests = new AdRequest.Builder().Build();
        TopRightBannerView.LoadAd(requests);
    }
    void Request_BottomRight(AdSize adSize, AdPosition pos)
    {
        if (BottomRightBannerView != null) BottomRightBannerView.Destroy();
        BottomRightBannerView = new BannerView(BannerAD_ID, adSize, pos);
        AdRequest requests = new AdRequest.Builder().Build();
        BottomRightBannerView.LoadAd(requests);
    }
    void Request_TopSmart_Banner(AdSize adSize, AdPosition pos)
    {
        if (TopSmartBannerView != null) TopSmartBannerView.Destroy();
        TopSmartBannerView = new BannerView(BannerAD_ID, adSize, pos);
        AdRequest requests = new AdRequest.Builder().Build();
        TopSmartBannerView.LoadAd(requests);
    }
    void Request_TopCenter_Banner(AdSize adSize, AdPosition pos)
    {
        if (TopCenterBannerView != null) TopCenterBannerView.Destroy();
        TopCenterBannerView = new BannerView(BannerAD_ID, adSize, pos);
        AdRequest requests = new AdRequest.Builder().Build();
        TopCenterBannerView.LoadAd(requests);
    }
    #endregion





    #region Load All Banners
    public void LoadBannerAD(AdSize adSize,AdPosition pos)
    {
        Request_Banner(adSize,pos);
    }
    public void LoadTopRightBannerAD(AdSize adSize,AdPosition pos)
    {
        Request_Top_Right_Banner(adSize,pos);
    }
    public void LoadTopLeftBannerAD(AdSize adSize,AdPosition pos)
    {
        Request_TopLeft_Banner(adSize, pos);
    }
    public void LoadTopSmartBannerAD(AdSize adSize,AdPosition pos)
    {
        Request_TopSmart_Banner(adSize, pos);
    }
    public void LoadBottomRightBannerAD(AdSize adSize,AdPosition pos)
    {
        Request_BottomRight(adSize, pos);
    }
    public void LoadBottomLeftBannerAD(AdSize adSize, AdPosition pos)
    {
        Request_BottomLeft(adSize, pos);
    }
    public void LoadTopCenterBannerAD(AdSize adSize, AdPosition pos)
    {
        Request_TopCenter_Banner(adSize,pos);
    }
    #endregion



    /// <summary>
    /// Each Remove method destroys its slot's view but leaves the field set, and has no null check,
    /// so the slot's Request_ method must have run at least once before.
    /// </summary>
    public void RemoveBanner()
    {
        bannerView.Destroy();
    }
    public void RemoveTopRightBanner()
    {
        TopRightBannerView.Destroy();
    }
    public void RemoveTopSmartBanner()
    {
        TopSmartBannerView.Destroy();
    }
    public void RemoveTopLeft()
    {
        TopLeftBannerView.Destroy();
    }
    public void RemoveBottomLeft()
    {
        BottomLeftBannerView.Destroy();
    }
    public void RemoveBottomRight()
    {
        BottomRightBannerView.Destroy();
    }
    public void RemoveTopCenter()
    {
        TopCenterBannerView.Destroy();
    }


    #region Interstitial ADS Load
    /// <summary>
    /// Replaces interstitalAd with a new object and starts its load; the Show methods skip the
    /// interstitial until IsLoaded reports the load finished.
    /// </summary>
    public void LoadInterstitialAds()
    {
        interstitalAd = new InterstitialAd(Interstitial_ID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitalAd.LoadAd(request);
    }
    #endregion

    #region
    /// <summary>
    /// Creates a new rewarded ad, starts its load, attaches the handlers and then starts polling
    /// until it reports loaded. Each call makes a new object, so handlers attached to the previous
    /// one do not carry over.
    /// </summary>
    public void LoadRewardedAd()
    {
        rewardedAds = new RewardedAd(RewardedAds_ID);
        AdRequest request = new AdRequest.Builder().Build();
        rewardedAds.LoadAd(request);
        EventHandling();
        CheckRewardedVideoLoaded();
    }
    #endregion
    /// <summary>
    /// Only the reward handler changes game state; the others just print the event.
    /// </summary>
    void EventHandling()
    {
        rewardedAds.OnAdLoaded += HandleRewardedAdLoaded;
        rewardedAds.OnAdFailedToLoad += HandleRewardedAdFailedToLoad;
        rewardedAds.OnAdOpening += HandleRewardedAdOpening;
        rewardedAds.OnAdFailedToShow += HandleRewardedAdFailedToShow;
        rewardedAds.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAds.OnAdClosed += HandleRewardedAdClosed;
    }
    public void HandleRewardedAdLoaded(object sender, System.EventArgs args)
    {
        print("HandleRewardedAdLoaded event received");
    }

    public void HandleRewardedAdFailedToLoad(object sender, AdErrorEventArgs args)
    {
        print("HandleRewardedAdFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleRewardedAdOpening(object sender, System.EventArgs args)
    {
        print("HandleRewardedAdOpening event received");
    }

    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        print("HandleRewardedAdFailedToShow event received with message: "
                            + args.Message);
    }

    public void HandleRewardedAdClosed(object sender, System.EventArgs args)
    {
        print("HandleRewardedAdClosed event received");
    }

    /// <summary>
    /// The amount and type sent by the ad are only printed; the handler always adds 1000 to the
    /// integer stored under the PlayerPrefs key "mm". GetInt returns 0 for a missing key, so the
    /// first reward stores 1000 and a second one stores 2000.
    /// </summary>
    public void HandleUserEarnedReward(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print(
            "HandleRewardedAdRewarded event received for "
                        + amount.ToString() + " " + type);
        print("Congratulation You Recevie 1000 Coins");

        int coins = PlayerPrefs.GetInt("mm");
        coins = coins + 1000;
        PlayerPrefs.SetInt("mm", coins);

    }


    /// <summary>
    /// Tries the interstitial first, then the rewarded ad, then Unity Ads, and shows at most one.
    /// The null check covers the case where LoadRewardedAd has never run. A shown Google ad is
    /// replaced right away by a new load.
    /// </summary>
    public void ShowAdOnLevelCompleteOrPause()
    {
        if (interstitalAd.IsLoaded())
        {
            interstitalAd.Show();
            LoadInterstitialAds();
        }
        else if (rewardedAds != null && rewardedAds.IsLoaded())
        {
            rewardedAds.Show();
            LoadRewardedAd();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    /// <summary>
    /// Uses the same order as ShowAdOnLevelCompleteOrPause but skips the rewarded ad, so no coins
    /// are granted through this path.
    /// </summary>
    public void ShowAdLevelFailORExitORLoading()
    {
        if (interstitalAd.IsLoaded())
        {
            interstitalAd.Show();
            LoadInterstitialAds();
        }
        else if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
    public void ShowInterstitial()
    {
        if (interstitalAd.IsLoaded())
        {
            interstitalAd.Show();
            LoadInterstitialAds();
        }
    }
    /// <summary>
    /// Does nothing when no rewarded ad is ready; otherwise it shows the ad and calls
    /// LoadRewardedAd to prepare the next one.
    /// </summary>
    public void ShowRewardedVideo()
    {
        if (rewardedAds != null && rewardedAds.IsLoaded())
        {
            rewardedAds.Show();
            LoadRewardedAd();
        }
    }
    public void ShowUnityAD()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    #region
    /// <summary>
    /// While the current rewarded ad is not loaded, this method schedules itself again after 2
    /// seconds, and it stops once the ad loads. Invoke finds the method by its name string, so
    /// renaming the method breaks the polling.
    /// </summary>
    void CheckRewardedVideoLoaded()
    {
        if (!rewardedAds.IsLoaded())
        {
            Invoke("CheckRewardedVideoLoaded", 2);
        }
    }
    #endregion
}
