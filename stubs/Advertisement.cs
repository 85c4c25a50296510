// Stand-in for the Unity Ads SDK, an ad service: prints what it shows.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static string game;
        public static void Initialize(string gameId) { game = gameId; Debug.Log("Unity Ads initialize " + gameId); }
        public static bool IsReady() => game != null;
        public static void Show() => Debug.Log("Unity Ads show video " + game);
    }
}
