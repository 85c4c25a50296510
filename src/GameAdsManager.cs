/*
 * Store, share and leaderboard actions built on the package name held in GameR. GameStart borrows
 * the WLTAds instance to run the list download, so that component's Start must already have run.
 */
using UnityEngine;

public class GameAdsManager
{
    public static void SetPackage(string package)
    {
        GameR.packageName = package;
    }

    // Asks for a newer cross-promotion list at every menu entry.
    public static void GameStart()
    {
        WLTAds.wltAds.StartCoroutine(new AdsWL().getAds());
    }

    public static void OpenDownload(string package)
    {
        Application.OpenURL("market://details?id=" + package);
    }

    public static void RateGame()
    {
        OpenDownload(GameR.packageName);
    }

    public static void ShareOther()
    {
        Application.OpenURL("mailto:?body=https://play.google.com/store/apps/details?id=" + GameR.packageName);
    }

    // Each scene has its own leaderboard.
    public static void ShowLeaderboardsRequested(int score, int board)
    {
        // The leaderboard opens only from the report callback, so it appears after the score is
        // in; board 2 reports to "scene2".
        Social.ReportScore(score, "scene" + board, success => Social.ShowLeaderboardUI());
    }
}

public class GameR
{
    public static string packageName;
}
