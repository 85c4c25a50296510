using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;

    // Scaled, so it stands still while the game is paused.
    private float playTime;

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        playTime += Time.deltaTime;
    }

    public string ReadCurrentTime()
    {
        return FormatTime(playTime);
    }

    // The lowest time of this scene and level.
    public string ReadBestTime()
    {
        string key = "BestTime" + GameLastingData.LastSelSceneIdx + "_" + GameLastingData.LastSelLevelIdx;
        if (playTime < PlayerPrefs.GetFloat(key, float.MaxValue))
        {
            PlayerPrefs.SetFloat(key, playTime);
        }
        return FormatTime(PlayerPrefs.GetFloat(key));
    }

    private static string FormatTime(float seconds)
    {
        int s = (int)seconds;
        return string.Format("{0:00}:{1:00}", s / 60, s % 60);
    }
}
