/*
 * Drives the game through Player in two ways: inside this process, where Player.Run and Out
 * capture each frame's log, and in child Player.dll processes fed commands on standard input. All
 * tests share the scenes loaded once by the static constructor, the singletons and the persistent
 * folder. The cross-promotion test also starts a WLServer.dll child and sends HTTP through it as a
 * proxy.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    const string Video = "Unity Ads show video";

    /// <summary>
    /// Player.Main isn't run in this process, so the scenes are registered here, and loading Menu
    /// once leaves the ads and sound singletons in place for every test.
    /// </summary>
    static GameTests()
    {
        SceneManager.Register("Menu", 0, Player.BuildMenu);
        SceneManager.Register("Level", 1, Player.BuildLevel);
        Player.Run("load Menu");
    }

    static string Out(System.Action action)
    {
        // Debug.Log writes to the console, so swapping Console.Out catches all that the action
        // logs.
        TextWriter console = System.Console.Out;
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        action();
        System.Console.SetOut(console);
        return output.ToString();
    }

    static Process Start(string arguments)
    {
        return Process.Start(new ProcessStartInfo("dotnet", arguments) { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = System.AppContext.BaseDirectory });
    }

    // A fresh player's output: s[i] holds screen i and what command i + 1 printed.
    static string[] Screens(string commands)
    {
        Process player = Start("Player.dll");
        // Closing input makes ReadLine return null, so the player exits and ReadToEnd returns; the
        // split puts the startup output in s[0].
        player.StandardInput.Write(commands);
        player.StandardInput.Close();
        return player.StandardOutput.ReadToEnd().Split("scene ");
    }

    [Fact]
    public void StartKeepsTheFirstAdsStart()
    {
        AdsStart first = AdsStart.Instance;
        Player.Run("load Menu");
        // BuildMenu adds a new AdsStart on every load, so finding only the first one shows that
        // the newer copy is gone after its frame.
        Assert.Equal(new[] { first }, Object.FindObjectsOfType<AdsStart>());
        Assert.Equal("com.truck.driving.games.sim", GameR.packageName);
    }

    [Fact]
    public void ControllerTypeSetsTheSteeringFlags()
    {
        RCC_Settings settings = RCC_Settings.Instance;
        // Type 0 turns both off, 1 uses tilt, and 2 and 3 both use the wheel.
        foreach (var (type, tilt, wheel) in new[] { (0, false, false), (1, true, false), (2, false, true), (3, false, true) })
        {
            GameLastingData.ControllerTypeIdx = type;
            AdsStart.Instance.Start();
            Assert.Equal((tilt, wheel), (settings.useAccelerometerForSteering, settings.useSteeringWheelForSteering));
        }
    }

    [Fact]
    public void RateAndShareOpenThisGamesStorePage()
    {
        string[] s = Screens("btnRate\nbtnShare\n");
        Assert.Contains("OpenURL market://details?id=com.truck.driving.games.sim\n", s[1]);
        Assert.Contains("OpenURL mailto:?body=https://play.google.com/store/apps/details?id=com.truck.driving.games.sim\n", s[2]);
    }

    [Fact]
    public void MenuShowsFirstThenLevelSelection()
    {
        string[] s = Screens("btnPlay\nload Menu\n");
        Assert.Contains("Play MenuMusic", s[0]);
        Assert.Contains("panel MainPanel", s[1]);
        Assert.All(s[2..], screen => Assert.Matches("^Menu\npanel SelScenePanel\n", screen));
    }

    [Fact]
    public void MenuDialogAndItsButtons()
    {
        // Only nine commands run: btnYes quits, so btnPlay is never read, which leaves startup
        // text plus ten screens, 11 parts in all.
        string[] s = Screens("btnExit\nbtnNo\nbtnMore\nbtnIcon2\nbtnShareGame2\nbtnDialogClose\nbtnSet\nbtnExit\nbtnYes\nbtnPlay\n");
        Assert.Matches("button btnYes\nbutton btnNo(.|\n)*ShareTitle: ", s[2]);
        Assert.DoesNotContain("btnDialogClose", s[3]);
        // btnMore opens the same dialog without btnYes, showing the promotion buttons.
        Assert.Matches("button btnDialogClose\nbutton btnIcon1\n", s[4]);
        Assert.DoesNotContain("btnYes", s[4]);
        Assert.All(s[4..6], screen => Assert.Contains("OpenURL market://details?id=com.example.parkinggame2", screen));
        Assert.DoesNotContain("btnDialogClose", s[7]);
        Assert.Contains("panel SettingPanel", s[8]);
        Assert.EndsWith("Quit\n", s[9]);
        Assert.Equal(11, s.Length);
    }

    [Fact]
    public void PassedLevelShowsResultsAndItsButtonsWork()
    {
        GameLastingData.LastSelSceneIdx = 1;
        GameLastingData.LastSelLevelIdx = 2;
        GameLastingData.MaxPlayLevelIdx = 4;
        Player.Run("load Level");
        // Sixty-five seconds in one frame read as 01:05, and level index 2 shows as "Level : 3".
        Player.Run("wait 65");
        string screen = Out(() => Player.Run("pass 57"));
        Assert.Contains("CurrLevelText: Level : 3\nCurrSceneLevelTime: 01:05\nCurrGetCoin: 5\nCurrLevelTotalScore: 57\nCurrSceneLevelBestTime: 01:05", screen);
        // Showing the result panel pauses the game by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Leaderboard scene2: 5\n", Out(() => Player.Run("btnRank")));
        Player.Run("btnRetry");
        // Retry restores timeScale, so the later wait counts, and it reloads Level with the timer
        // back at zero.
        Assert.Equal((1f, "Level", "00:00"), (Time.timeScale, SceneManager.GetActiveScene().name, ItemManager.Instance.ReadCurrentTime()));
        Player.Run("wait 70");
        // A slower 70-second run leaves the best time at 01:05.
        Assert.Contains("CurrSceneLevelBestTime: 01:05", Out(() => Player.Run("pass 12")));
        Player.Run("btnExit");
        Assert.Equal((1f, "Menu"), (Time.timeScale, SceneManager.GetActiveScene().name));
    }

    [Fact]
    public void BannerIsLoadedHiddenAndRequestedAgain()
    {
        Assert.NotNull(Ads._bannerView);
        Assert.Contains("banner hide", Out(Ads.ads.hideAdmob));
        Assert.Matches("banner load .*\n.*banner show", Out(Ads.ads.displayAdmob));
    }

    [Fact]
    public void InterstitialSlotsShowInTurnWithUnityAdsAsFallback()
    {
        // The interstitial arrives on the next frame, so Time.Frame(0) is needed before it counts
        // as loaded.
        Ads.ads.loadAdMobInterstitial();
        Time.Frame(0);
        int count = Ads.showAdsCount;
        Assert.Matches("interstitial show .*\n.*interstitial request", Out(() => Assert.True(Ads.ads.showAdMobInterstitialOnly())));
        // Right after a show, the new request hasn't arrived yet, so the call returns false and
        // plays a Unity Ads video instead.
        Assert.Contains(Video, Out(() => Assert.False(Ads.ads.showAdMobInterstitialOnly())));
        Time.Frame(0);
        Assert.Contains("interstitial show", Out(() => Assert.True(Ads.ads.showAdMobInterstitialOnly())));
        Time.Frame(0);
        Assert.False(Ads.bFirst);
        Assert.Equal(count, Ads.showAdsCount);
    }

    [Fact]
    public void UnityAdsShowVideos()
    {
        Ads.showAdsCount = 0;
        Assert.Equal(1, Ads.ads.getShowAdsIndex());
        Assert.Contains(Video, Out(Ads.ads.showAllAds));
        Assert.Equal(1, Ads.showAdsCount);
        Assert.Contains(Video, Out(() => Ads.ads.ShowAllAdsByIndex(0)));
    }

    [Fact]
    public void ChartboostFallsBackToUnityAdsAndCaches()
    {
        Assert.Matches(Video + "(.|\n)*Chartboost cache interstitial", Out(Ads.ads.showChartboost));
        Assert.True(Ads.ads.showChartboostOnly());
    }

    [Fact]
    public void CrossPromotionListIsFetchedSavedAndKept()
    {
        Process server = Start("WLServer.dll 18931");
        server.StandardOutput.ReadLine();
        // Each WWW makes a new HttpClient, which picks up this default proxy, so every list and
        // image request reaches the local server whatever its host.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:18931");
        GameWLManager list = AdsWL.gameWLManager;
        string data = Application.persistentDataPath;
        try
        {
            // Emptying the persistent folder forces the list and the images to be fetched afresh.
            foreach (string file in Directory.GetFiles(data)) File.Delete(file);
            int games = list.games.Count;
            Player.Run("load Menu");
            // One menu load fetches list version 3 and applies its ad ids and positions.
            Assert.Equal((0, 3, "wl-admob-banner-3", "wl-admob-full-3", "wl-unity-3", "(120, 40)", "(60, 60)"), (AdsWL.ret, list.id, Ads.BANNERID, Ads.INTERSID, AdsIds.unityId, list.menuShowPos.ToString(), list.exitShowPos.ToString()));
            Assert.Equal((games + 2, "com.example.parkinggame2"), (list.games.Count, list.games[^1].package));
            Assert.All(new[] { "WL.wat", "parkinggame1.png", "parkinggame2.png" }, file => Assert.True(File.Exists(Path.Combine(data, file))));
            Player.Run("load Menu");
            // Loading again with the same list gives ret 1 and adds no games.
            Assert.Equal((1, games + 2), (AdsWL.ret, list.games.Count));
            GameR.packageName = "com.example.unlisted";
            GameAdsManager.GameStart();
            // An unlisted package gives ret 2 and keeps the ids already applied.
            Assert.Equal((2, "wl-admob-banner-3"), (AdsWL.ret, AdsIds.admobBannerId));
        }
        finally
        {
            GameR.packageName = "com.truck.driving.games.sim";
            server.Kill();
        }
    }

    [Fact]
    public void ListParsingSkipsBadPositionsAndUnknownTags()
    {
        GameWLManager list = AdsWL.gameWLManager;
        Vector2 menu = list.menuShowPos;
        // The bad x leaves menuShowPos as it was, unknown tags are skipped, and showcount lands on
        // the newly appended game.
        new AdsWL().ParseWLXml("<game><id>9</id><MenuShowPos>x, 7</MenuShowPos><color>red</color><PlayShowPos>4, 5</PlayShowPos><ads><ad><shade>1</shade><showcount>6</showcount></ad></ads></game>");
        Assert.Equal((9, menu, "(4, 5)", 6), (list.id, list.menuShowPos, list.playShowPos.ToString(), list.games[^1].showcount));
    }
}
