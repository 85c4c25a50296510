/*
 * Publishes the newest instance in Awake, giving static access to the selection and settings
 * panels.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public PanelBase SelScenePanel;
    public PanelBase SettingPanel;

    private void Awake()
    {
        Instance = this;
    }
}
