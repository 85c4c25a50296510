// The player: plays Unity's part, building the scenes in code and turning typed commands into clicks.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Acts as the engine's host: it reads commands from standard input, and the static PassLevel lets
/// the pass command reach the panel that the Level scene builds.
/// </summary>
public static class Player
{
    /// <summary>
    /// Set only by BuildLevel, so the pass command needs the Level scene to have been loaded.
    /// </summary>
    public static PassLevelPanel PassLevel;
    /// <summary>
    /// Set by Application.quitting and checked before each read, so the command that quits still
    /// gets its frame and no later line runs.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        // Each scene is stored under both its name and its index, so "load Menu" and LoadScene(0)
        // build the same scene.
        SceneManager.Register("Menu", 0, BuildMenu);
        SceneManager.Register("Level", 1, BuildLevel);
        SceneManager.LoadScene(0);
        // The first frame runs Start on everything the menu built and prints the opening screen
        // before any command is read.
        Frame(0);
        string line;
        while (!quit && (line = System.Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
    }

    // One typed command, then one frame and the screen.
    public static void Run(string command)
    {
        string[] words = command.Split(' ');
        float seconds = 0;
        // wait N only sets the length of the next frame: deltaTime is N times timeScale, so "wait
        // 65" shows as 01:05 on the level timer.
        if (words[0] == "wait") seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
        else if (words[0] == "load") SceneManager.LoadScene(words[1]);
        else if (words[0] == "pass")
        {
            // pass N stores N as the level score and opens the result panel directly.
            GameLastingData.CurrSceneLevelScore = int.Parse(words[1]);
            PassLevel.ShowPanel();
        }
        else
        {
            // Any other command is a button name that must match the whole trimmed line; only
            // buttons on active objects are found, so buttons of a hidden dialog can't be pressed.
            Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.name == command);
            if (button == null) Debug.Log("no button " + command);
            else button.onClick.Invoke();
        }
        // Every command, even an unknown one, ends with one frame, so Start and Update run and the
        // screen is printed.
        Frame(seconds);
    }

    static void Frame(float seconds)
    {
        Time.Frame(seconds);
        Debug.Log("scene " + SceneManager.GetActiveScene().name);
        // FindObjectsOfType lists only active objects, in creation order.
        foreach (PanelBase panel in Object.FindObjectsOfType<PanelBase>()) Debug.Log("panel " + panel.name);
        foreach (Button button in Object.FindObjectsOfType<Button>()) Debug.Log("button " + button.name);
        foreach (Text text in Object.FindObjectsOfType<Text>()) Debug.Log(text.name + ": " + text.text);
    }

    static GameObject Add(string name, GameObject parent, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static GameObject AddButtons(GameObject parent, string names)
    {
        GameObject last = null;
        // Returns only the last button made, so Yes and No below are made one call each to get
        // their objects.
        foreach (string name in names.Split(' ')) last = Add(name, parent).AddComponent<Button>().gameObject;
        return last;
    }

    static Text AddText(GameObject parent, string name)
    {
        return Add(name, parent).AddComponent<Text>();
    }

    // Children come before the panel, whose Awake hooks their buttons.
    public static void BuildMenu()
    {
        GameObject ads = Add("AdsStart", null);
        ads.AddComponent<AdsStart>();
        ads.AddComponent<Ads>();
        ads.AddComponent<UnityAds>();
        ads.AddComponent<WLTAds>();
        GameObject sound = Add("SoundManager", null);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManagerSingle>().clips = new[] { new AudioClip { name = "MenuMusic" } };
        UIManager ui = Add("UIManager", null).AddComponent<UIManager>();
        // Both panels start inactive, so they neither appear in the listing nor start until
        // something activates them.
        ui.SelScenePanel = Add("SelScenePanel", null, false).AddComponent<PanelBase>();
        ui.SettingPanel = Add("SettingPanel", null, false).AddComponent<PanelBase>();

        GameObject main = Add("MainPanel", null);
        AddButtons(main, "btnShare btnRate btnPlay btnExit btnMore btnSet");
        GameObject dialog = Add("exitDiagle", main, false);
        GameObject yes = AddButtons(dialog, "btnYes"), no = AddButtons(dialog, "btnNo");
        AddButtons(dialog, "btnDialogClose btnIcon1 btnShareGame1 btnIcon2 btnShareGame2");
        MainPanel panel = main.AddComponent<MainPanel>();
        // These fields are set after AddComponent has already run the panel's Awake, so Awake
        // can't use them.
        panel.exitDiagle = dialog;
        panel.BtnYes = yes;
        panel.BtnNo = no;
        panel.ShareTitle = AddText(dialog, "ShareTitle").gameObject;
    }

    public static void BuildLevel()
    {
        Add("ItemManager", null).AddComponent<ItemManager>();
        // Built inactive, so the result panel stays hidden until ShowPanel.
        GameObject g = Add("PassLevelPanel", null, false);
        AddButtons(g, "btnRetry btnExit btnRank");
        PassLevel = g.AddComponent<PassLevelPanel>();
        PassLevel.CurrLevelText = AddText(g, "CurrLevelText");
        PassLevel.CurrSceneLevelTime = AddText(g, "CurrSceneLevelTime");
        PassLevel.CurrGetCoin = AddText(g, "CurrGetCoin");
        PassLevel.CurrLevelTotalScore = AddText(g, "CurrLevelTotalScore");
        PassLevel.CurrSceneLevelBestTime = AddText(g, "CurrSceneLevelBestTime");
    }
}
