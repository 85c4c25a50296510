/*
 * Initializes Unity Ads with AdsIds.unityId in Start, and ShowAds shows an ad only when one is
 * ready; otherwise it does nothing.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public static UnityAds unityads;

    void Start()
    {
        unityads = this;
        Advertisement.Initialize(AdsIds.unityId);
    }

    public void ShowAds()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
