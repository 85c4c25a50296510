using UnityEngine;

// The player's lasting data, kept in PlayerPrefs under the properties' names.
public static class GameLastingData
{
    public static int ControllerTypeIdx { get => PlayerPrefs.GetInt(nameof(ControllerTypeIdx)); set => PlayerPrefs.SetInt(nameof(ControllerTypeIdx), value); }
    public static int LastSelSceneIdx { get => PlayerPrefs.GetInt(nameof(LastSelSceneIdx)); set => PlayerPrefs.SetInt(nameof(LastSelSceneIdx), value); }
    public static int LastSelLevelIdx { get => PlayerPrefs.GetInt(nameof(LastSelLevelIdx)); set => PlayerPrefs.SetInt(nameof(LastSelLevelIdx), value); }
    public static int MaxPlayLevelIdx { get => PlayerPrefs.GetInt(nameof(MaxPlayLevelIdx)); set => PlayerPrefs.SetInt(nameof(MaxPlayLevelIdx), value); }

    // The score of the level being played.
    public static int CurrSceneLevelScore;
}
