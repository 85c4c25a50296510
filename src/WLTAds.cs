/*
 * Hosts the cross-promotion coroutines: Start publishes the instance, and DownloadImages fetches
 * each listed game's image in turn.
 */
using System.Collections;
using UnityEngine;

public class WLTAds : MonoBehaviour
{
    public static WLTAds wltAds;

    void Start()
    {
        wltAds = this;
    }

    public void DownloadImg()
    {
        StartCoroutine(DownloadImages());
    }

    // Saves each listed game's image under its filename, then lets the buttons take them.
    private IEnumerator DownloadImages()
    {
        FileManager fileM = new FileManager();
        foreach (GameWL game in AdsWL.gameWLManager.games)
        {
            WWW www = new WWW(game.img);
            yield return www;
            // A failed image is logged and skipped, so the rest still download and the ready flag
            // is set anyway.
            if (www.error != null)
            {
                Debug.Log(www.error);
            }
            else
            {
                fileM.SaveNativeFile(www.bytes, fileM.PathForFile(game.filename));
            }
        }
        AdsWL.bUpdateImageToBtn = true;
    }
}
