// Stand-in for Unity Ads (UnityEngine.Advertisements), with only the members that src/ calls: ready
// once initialised unless ADS_NO_FILL names "unity"; Show prints the video shown.
using System;
using GoogleMobileAds.Api;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialised;

        public static void Initialize(string gameId, bool testMode)
        {
            initialised = true;
            Console.WriteLine("Unity Ads initialised: " + gameId + ", test mode " + testMode);
        }

        public static bool IsReady() => initialised && !MobileAds.NoFill("unity");

        public static void Show() => Console.WriteLine("Unity Ads video shown");
    }
}
