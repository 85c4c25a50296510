using UnityEngine;
using UnityEngine.UI;

public class PanelBase : MonoBehaviour
{
    protected virtual void Awake()
    {
        // Every button under the panel, hidden ones too, reports its clicks by name.
        foreach (Button button in GetComponentsInChildren<Button>(true))
        {
            string buttonName = button.name;
            button.onClick.AddListener(() => OnButtonActionHand(buttonName));
        }
    }

    public virtual void ShowPanel()
    {
        gameObject.SetActive(true);
    }

    public virtual void HidePanel()
    {
        gameObject.SetActive(false);
    }

    protected virtual void OnButtonActionHand(string buttonName)
    {
    }
}
