// Stand-in for the Google Mobile Ads (AdMob) SDK, an ad service: prints what it loads and shows.
// An interstitial is delivered at the next frame, as the SDK hands its events to the main thread.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { Banner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder { public AdRequest Build() => new AdRequest(); }
    }

    public class BannerView
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize size, AdPosition position) => this.adUnitId = adUnitId;
        /// <summary>
        /// Only logs here; in the real SDK a loaded banner appears on screen without a call to
        /// Show.
        /// </summary>
        public void LoadAd(AdRequest request) => Debug.Log("AdMob banner load " + adUnitId);
        public void Show() => Debug.Log("AdMob banner show " + adUnitId);
        public void Hide() => Debug.Log("AdMob banner hide " + adUnitId);
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        /// <summary>
        /// Loading always succeeds here, one frame later; the real SDK can fail to load and raise a
        /// failure event instead.
        /// </summary>
        public void LoadAd(AdRequest request) { Debug.Log("AdMob interstitial request " + adUnitId); MainThread.Post(Deliver); }
        public bool IsLoaded() => loaded;
        public void Show() { Debug.Log("AdMob interstitial show " + adUnitId); loaded = false; }
        public void Destroy() => OnAdLoaded = null;

        void Deliver()
        {
            loaded = true;
            Debug.Log("AdMob interstitial loaded " + adUnitId);
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
    }

    class MainThread : MonoBehaviour
    {
        static Action pending;
        static MainThread instance;

        internal static void Post(Action action)
        {
            pending += action;
            if (instance != null) return;
            GameObject g = new GameObject("AdMobEvents");
            DontDestroyOnLoad(g);
            instance = g.AddComponent<MainThread>();
        }

        void Update()
        {
            Action actions = pending;
            pending = null;
            actions?.Invoke();
        }
    }
}
