/*
 * Runs the game's ads: a Google Mobile Ads bottom banner, rotating AdMob interstitials, and calls
 * into Unity Ads and Chartboost. Start stores the instance in the static ads field, builds and
 * loads the banner, then begins loading the first interstitial. The ad objects and counters are
 * static, so all instances share them. Most show paths end in UnityAds.unityads.ShowAds, whichever
 * index is picked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
    public static Ads ads;
    public static string BANNERID => AdsIds.admobBannerId;
    public static string INTERSID => AdsIds.admobFullId;
    public static BannerView _bannerView;
    /// <summary>
    /// Three interstitial slots; whenever one is shown, a different slot is reloaded so another ad
    /// can be loading meanwhile.
    /// </summary>
    private static InterstitialAd interstitial, interstitial2, interstitial0;
    /// <summary>
    /// Lets HandleInterstitialLoaded2 count only the first interstitial load in showAdsCount.
    /// </summary>
    public static bool bFirst = true;
    public static bool HasPlayedGame = false;
    public static int showAdsCount = 0;
    public static bool LoadingAdsShowed = false;
    /// <summary>
    /// Last index picked by showAllAds or getShowAdsIndex, or 1 when showChartboost falls back; -1
    /// until then.
    /// </summary>
    public static int rV = -1;
    static int show3Ads = -1;
    void Start()
    {
        ads = this;
        showAdmob();
        loadAdMobInterstitial();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void showAdmob()
    {
        // Any exception while building or loading the banner is swallowed, so _bannerView can stay
        // null.
        try
        {
            string adUnitId = BANNERID;
            _bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

            // Load a banner ad.
            AdRequest request = new AdRequest.Builder().Build();
            _bannerView.LoadAd(request);
        }
        catch (Exception e) { }
    }
    public void loadAdMobInterstitial()
    {
        // Destroys the previous slot-one ad before replacing it.
        interstitial?.Destroy();
        interstitial = new InterstitialAd(INTERSID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        // Each new InterstitialAd gets its own subscription, added after LoadAd is called.
        interstitial.OnAdLoaded += HandleInterstitialLoaded2;
    }
    public void loadAdMobInterstitial2()
    {
        interstitial2?.Destroy();
        interstitial2 = new InterstitialAd(INTERSID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial2.LoadAd(request);
    }
    /// <summary>
    /// Reads interstitial without a null check, so loadAdMobInterstitial must have run first (Start
    /// does this).
    /// </summary>
    private bool CheckInterstitialLoaded()
    {
        if (interstitial.IsLoaded())
            return true;
        else if (interstitial2 != null && interstitial2.IsLoaded())
            return true;
        else if (interstitial0 != null && interstitial0.IsLoaded())
            return true;
        else
            return false;
    }
    public void showAdMobInterstitial()
    {
        // Goes to Unity Ads, not to the AdMob slots.
        UnityAds.unityads.ShowAds();
    }
    public void HandleInterstitialLoaded2(object sender, EventArgs args)
    {
        if (bFirst)
        {
            bFirst = false;
            showAdsCount++;
        }
    }
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

	public void showAllAds()
	{
		// Range(0, 2) on ints excludes 2, giving 0 or 1. Before the first count (showAdsCount 0)
		// it is forced to 1. Each branch makes the same call, and every call raises showAdsCount.
		rV = UnityEngine.Random.Range(0, 2);
		if(showAdsCount == 0)
			rV = 1;
		
		switch (rV)
		{
			case 0:
				{
					this.showAdMobInterstitial();
					break;
				}
				
			case 1:
				{
					this.showAdMobInterstitial();
					break;
				}
				
			default:
				{
					this.showAdMobInterstitial();
					break;
				}
		}
		showAdsCount++;
	}
	
	
	public  int getShowAdsIndex()
	{
		// Same pick as showAllAds, but nothing is shown and showAdsCount is unchanged.
		rV = UnityEngine.Random.Range(0, 2);
		if(showAdsCount == 0)
			rV = 1;
		return rV;
	}
	
	public void ShowAllAdsByIndex(int index)
	{
		switch (index)
		{
			case 0:
				{
					this.showAdMobInterstitial();
					break;
				}
				
			case 1:
				{
					this.showAdMobInterstitial();
					break;
				}
				
			default:
				{
					this.showAdMobInterstitial();
					break;
				}
		}
	}

    public void showChartboostTest()
    {
        // Plays a Chartboost rewarded video about half the time (iV 1); otherwise does nothing.
        int iV = UnityEngine.Random.Range(0, 2);
        if (iV == 1)
        {
            ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.Default);
        }
        else {
        }
    }
	
    public void showChartboost()
    {
        // Starts a fresh slot-one load if no AdMob slot holds a loaded ad.
        if (!CheckInterstitialLoaded())
        {
            loadAdMobInterstitial();
        }

        // With no Chartboost interstitial cached, sets rV to 1 and falls back to Unity Ads. Either
        // way, it then asks Chartboost to cache one.
        if (!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            rV = 1;
            showAdMobInterstitial();
        }
        else
        {
        }
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
    }

    public bool showAdMobInterstitialOnly()
    {

        // Checks slots in order interstitial, interstitial2, interstitial0. Showing slot one
        // reloads slot two; showing slot two or zero reloads slot one.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            loadAdMobInterstitial2();
            return true;
        }
        else if (interstitial2 != null && interstitial2.IsLoaded())
        {
            interstitial2.Show();
            loadAdMobInterstitial();
            return true;
        }
        else if (interstitial0 != null && interstitial0.IsLoaded())
        {
            interstitial0.Show();
            loadAdMobInterstitial();
            return true;
        }
        else
        {
            // Nothing loaded: rebuilds and loads slot zero, shows Unity Ads instead, and returns
            // false.
            interstitial0?.Destroy();
            interstitial0 = new InterstitialAd(INTERSID);
            AdRequest request = new AdRequest.Builder().Build();
            interstitial0.LoadAd(request);
            UnityAds.unityads.ShowAds();
            return false;
        }
    }

    /// <summary>
    /// Reports whether Chartboost had an interstitial cached without showing it, and requests
    /// caching for next time.
    /// </summary>
    public bool showChartboostOnly()
    {
        bool bShow = false;
        if (!CheckInterstitialLoaded())
        {
            loadAdMobInterstitial();
        }
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        {
            bShow = true;            
        }
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        return bShow;
    }

    public void displayAdmob()
    {
        // Requests fresh banner content on each call before showing it.
        AdRequest request = new AdRequest.Builder().Build();
        _bannerView.LoadAd(request);
        _bannerView.Show();
    }

    public void hideAdmob()
    {
        _bannerView.Hide();
    }
}


/// <summary>
/// Identifiers for the ad and analytics services. BANNERID and INTERSID read the AdMob fields at
/// each use, so changes take effect on the next load.
/// </summary>
public class AdsIds
{

    public const string game1 = "com.example.game1";
    public const string game2 = "com.example.game2";
    /*Admob*/
    public static string admobBannerId = "YOUR_ADMOB_BANNER_ID";
    public static string admobFullId = "YOUR_ADMOB_INTERSTITIAL_ID";
    public static string admobRewardId = "";
    /*Admob End*/

    public static string unityId = "YOUR_UNITY_ADS_GAME_ID";
    public static string googleAnalysisId = "UA-0000000000-0";
    /*Chartboost*/
    public static string chartboostAppId = "YOUR_CHARTBOOST_APP_ID";
    public static string chartboostAppSign = "YOUR_CHARTBOOST_APP_SIGNATURE";
    /*Chartboost End*/
}
