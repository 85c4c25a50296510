/*
 * Shows the level-complete results, pausing the game while open and filling its texts from
 * GameLastingData and ItemManager. Its buttons reload the current scene, load build index 0, or
 * open a leaderboard, and both scene loads first hide the panel so time is unfrozen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class PassLevelPanel : PanelBase
{
    public Text CurrLevelText;
    public Text CurrSceneLevelTime;
    public Text CurrGetCoin;
    public Text CurrLevelTotalScore;
    public Text CurrSceneLevelBestTime;

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Halts time-scaled updates while results are shown; HidePanel sets it back to 1.
        Time.timeScale = 0;
        
        // The stored index is zero-based, so index 0 shows "Level : 1".
        CurrLevelText.text = string.Format("Level : {0}", GameLastingData.LastSelLevelIdx + 1);

        CurrSceneLevelTime.text = ItemManager.Instance.ReadCurrentTime();
        // Coins shown are the level score divided by ten.
        CurrGetCoin.text = string.Format("{0}", GameLastingData.CurrSceneLevelScore / 10);
        CurrLevelTotalScore.text = string.Format("{0}", GameLastingData.CurrSceneLevelScore);

        CurrSceneLevelBestTime.text = ItemManager.Instance.ReadBestTime();
    }

    public override void HidePanel()
    {
        base.HidePanel();

        Time.timeScale = 1;
    }

    protected override void OnButtonActionHand(string buttonName)
    {
        base.OnButtonActionHand(buttonName);

        switch (buttonName)
        {
            case "btnRetry":
                Retry();
                break;
            case "btnExit":
                Exit();
                break;
            case "btnRank":
                Rank();
                break;
        }
    }

    private void Rank()
    {
        // Sends the highest level reached, not the one just played, with both indices shifted to
        // one-based.
        GameAdsManager.ShowLeaderboardsRequested(GameLastingData.MaxPlayLevelIdx + 1, GameLastingData.LastSelSceneIdx + 1);
    }

    public void Retry()
    {
        HidePanel();

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Exit()
    {
        HidePanel();
        SceneManager.LoadScene(0);
    }
}
