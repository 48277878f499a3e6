// Stand-in for the AdMob plug-in (GoogleMobileAds.Api), with only the members that src/ calls.
// Ads fill at once unless ADS_NO_FILL names their kind; each ad shown or removed prints one line.
using System;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The constructor takes only the app ID, and the AdRequest built below carries no settings and
    /// is ignored by every LoadAd here.
    /// </summary>
    public static class MobileAds
    {
        public static void Initialize(string appId) => Console.WriteLine("AdMob initialised: " + appId);

        /// <summary>ADS_NO_FILL: a comma list of banner, interstitial, rewarded, unity.</summary>
        internal static bool NoFill(string kind) =>
            (Environment.GetEnvironmentVariable("ADS_NO_FILL") ?? "").Split(',').Contains(kind);
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner"), MediumRectangle = new AdSize("MediumRectangle"),
            SmartBanner = new AdSize("SmartBanner");
        readonly string name;

        AdSize(string name) { this.name = name; }

        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center, TopSmart }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdErrorEventArgs
    {
        public string Message { get; set; }
    }

    public class Reward
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        static int count;
        readonly string text;
        bool shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            text = "Banner #" + ++count + " (" + adSize + " at " + position + ", " + adUnitId + ")";
        }

        public void LoadAd(AdRequest request)
        {
            // The ad fills and shows within LoadAd itself, where the AdMob plug-in fetches it over
            // the network and shows it later.
            shown = !MobileAds.NoFill("banner");
            if (shown) Console.WriteLine(text + " shown");
        }

        public void Destroy()
        {
            if (shown) Console.WriteLine(text + " removed");
            shown = false;
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = !MobileAds.NoFill("interstitial");

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Interstitial shown: " + adUnitId);
        }
    }

    public class RewardedAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad, OnAdFailedToShow;
        public event EventHandler<Reward> OnUserEarnedReward;
        readonly string adUnitId;
        bool loaded;

        public RewardedAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            bool filled = loaded = !MobileAds.NoFill("rewarded");
            Player.NextFrame(() =>
            {
                if (filled) OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = "No fill" });
            });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("Rewarded video shown: " + adUnitId);
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // The events fire at once and in order, with a fixed reward of 10 coins, where the
            // plug-in raises them later and takes the reward from the ad unit's settings.
            OnUserEarnedReward?.Invoke(this, new Reward { Type = "coins", Amount = 10 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
