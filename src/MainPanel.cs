/*
 * Runs the main menu: on Start it notifies GameAdsManager and plays menu music, then routes button
 * clicks by name to share, rate, settings, SelScenePanel, quit or two download targets. One dialog
 * object serves two views, exit confirmation and a "more" view, which differ only in which
 * children are active. A static flag lets the menu stay visible only on the first Start of the
 * process.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MainPanel : PanelBase
{
    /// <summary>
    /// Static, so it outlives this panel instance and later Starts see it as false.
    /// </summary>
    private static bool IsFirstEnterMenu = true;

    public GameObject exitDiagle;
    public GameObject ShareTitle;
    public GameObject BtnYes;

    public GameObject BtnNo;

    public void Start()
    {
        GameAdsManager.GameStart();
        SoundManagerSingle.Instance.PlayBg("MenuMusic");
        if (IsFirstEnterMenu)
        {
            IsFirstEnterMenu = false;
        }
        else
        {
            // On every Start after the first, the menu hides itself and shows SelScenePanel
            // directly.
            HidePanel();
            UIManager.Instance.SelScenePanel.ShowPanel();
        }
    }

    protected override void OnButtonActionHand(string buttonName)
    {
        // The base handler runs first for every name; names with no case below get no further
        // action here.
        base.OnButtonActionHand(buttonName);
        switch (buttonName)
        {
            case "btnShare":
                AdsStart.Instance.OnClickShare();
                break;
            case "btnRate":
                AdsStart.Instance.OnClickRate();
                break;
            case "btnPlay":
                UIManager.Instance.SelScenePanel.ShowPanel();
                HidePanel();
                break;
            case "btnExit":
                OnOpenExit();
                break;
            case "btnMore":
                OnOpenMore();
                break;
            case "btnSet":
                UIManager.Instance.SettingPanel.ShowPanel();
                break;
            case "btnYes":
                Application.Quit();
                break;
            case "btnNo":
                OnCloseDialog();
                break;
            case "btnDialogClose":
                OnCloseDialog();
                break;
            case "btnIcon1":
            // The icon and the share button for a game open the same download target.
            case "btnShareGame1":
                GameAdsManager.OpenDownload("com.example.parkinggame1");
                break;
            case "btnIcon2":
            case "btnShareGame2":
                GameAdsManager.OpenDownload("com.example.parkinggame2");
                break;
        }
    }

    private void OnOpenMore()
    {
        // The "more" view reuses the exit dialog with title and yes/no buttons hidden. Each opener
        // sets all four objects, so either view shows correctly whichever was open before.
        exitDiagle.SetActive(true);
        ShareTitle.SetActive(false);
        BtnYes.SetActive(false);
        BtnNo.SetActive(false);
    }
    private void OnOpenExit()
    {
        exitDiagle.SetActive(true);
        ShareTitle.SetActive(true);
        BtnYes.SetActive(true);
        BtnNo.SetActive(true);
    }

    /// <summary>
    /// Reached from both btnNo and btnDialogClose, closing whichever view is open.
    /// </summary>
    private void OnCloseDialog()
    {
        exitDiagle.SetActive(false);
    }


}
