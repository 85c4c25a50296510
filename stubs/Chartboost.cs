// Stand-in for the Chartboost SDK, an ad service: prints what it caches and shows.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLocation { Default }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new();
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
        public static void cacheInterstitial(CBLocation location) { cached.Add(location); Debug.Log("Chartboost cache interstitial " + location); }
        public static void showRewardedVideo(CBLocation location) => Debug.Log("Chartboost show rewarded video " + location);
    }
}
