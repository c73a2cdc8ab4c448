// The start. Unity can't run here, so this console program plays the host's part on the engine
// stand-in: it builds each scene's objects as the scene file would (inactive, fields set, then
// activated), presses buttons by calling what the UI buttons call, delivers triggers with
// SendMessage as the physics engine would, and runs frames of game time.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Build index of the scene the stub scene manager last finished loading. It keeps the old
    /// index while an asynchronous load is still under way, and reads 0 before any load.
    /// </summary>
    static int Active => SceneManager.GetActiveScene().buildIndex;

    public static void Main()
    {
        // Reset must come before Install, because Reset clears every sceneLoaded subscriber.
        // Installing first would leave loaded scenes with no objects.
        EngineHost.Reset();
        Scenes.Install();

        // 1. The game starts at the splash scene, which loads the menu; its loading panel opens the main menu.
        SceneManager.LoadScene(0);
        // LoadScene finishes on the first frame, so scene 0 is built at 0.5 s. The other 24 frames
        // bring the clock to 12.5 s.
        EngineHost.Run(0.5f, 25);
        // Only behaviours on objects active in the hierarchy are found. So this is null, and the
        // next line throws, unless the menu scene (11) is loaded by now.
        HomeButtonControllers home = Object.FindObjectOfType<HomeButtonControllers>();
        Console.WriteLine("1. Scene " + Active + " after the loading time shows " + Showing(home));
        home.BtnPlay();
        // Three seconds of game time for what Play starts, before the active panels are read.
        EngineHost.Run(0.5f, 6);
        Console.WriteLine("   Play shows " + Showing(home) + " with " + Unlocked() + " level(s) unlocked");

        // 2. Level 1 loads while the load panel shows the progress.
        home.LevelLoader(1);
        // The initializer runs one frame before the first check, and each pass then prints the
        // load panel's text and runs another frame. The loop has no bound, so it never ends if
        // scene 1 never becomes active.
        for (EngineHost.Run(0.5f); Active != 1; EngineHost.Run(0.5f))
        {
            Console.WriteLine("2. Loading level 1: " + home.AsyncProgress.text);
        }
        Console.WriteLine("   Scene " + Active + " is active");

        // 3. The level: its start panel, an enemy in range, then the player walks into the win trigger.
        EngineHost.Run(0.5f, 13);
        UIController ui = Object.FindObjectOfType<UIController>();
        Console.WriteLine("3. Start panel: " + ui.Txt_Chapter.text + " / " + ui.Txt_LvlDescription.text + " / " + ui.TextStartPanelText.text + " (Level_Start on: " + ui.Level_Start.activeSelf + ")");
        // Plays the physics engine's part: the enemy's collider goes to every script on EnemyRange
        // that has a one-argument OnTriggerEnter. With none, SendMessage only logs that it has no
        // receiver.
        GameObject.Find("EnemyRange").SendMessage("OnTriggerEnter", GameObject.Find("Enemy").GetComponent<Collider>());
        EngineHost.Run(0.5f);
        // Cur_Enemy was set by the Player's DistanceCalculator.Update in the frame just run. If
        // the range list is still empty, it is null and reading its name throws.
        Console.WriteLine("   An enemy in range: shuriken button on: " + ui.ShurikenButton.activeSelf + ", aiming at " + DistanceCalculator.Cur_Enemy.name);
        GameObject player = GameObject.Find("Player"), win = GameObject.Find("WinTrigger");
        // The player is placed on the trigger, at (0, 0, 50), before the trigger message, as it
        // would be after walking in.
        player.transform.position = win.transform.position;
        win.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        EngineHost.Run(0.5f, 8);
        // A key never written reads as 1, so 1 is printed if nothing saved a count.
        Console.WriteLine("   Level_Complete on: " + ui.Level_Complete.activeSelf + ", levels unlocked: " + PlayerPrefs.GetInt("LevelsUnlocked", 1));

        // 4. Next loads the menu, which opens on the level select.
        ui.Btn_Next();
        EngineHost.Run(0.5f, 6);
        // Looked up again because loading scene 1 removed the old menu's objects, and the old
        // reference now compares equal to null.
        home = Object.FindObjectOfType<HomeButtonControllers>();
        Console.WriteLine("4. Scene " + Active + " shows " + Showing(home) + " with " + Unlocked() + " level(s) unlocked");
    }

    /// <summary>
    /// Names of the panels whose own flag is on, in this fixed order and comma-separated, or empty
    /// when none is. activeSelf ignores the parents, so a panel under an inactive parent still
    /// counts.
    /// </summary>
    static string Showing(HomeButtonControllers home) =>
        string.Join(", ", new[] { home.GameLoadingPanel, home.MainMenuPanel, home.LevelSelectPanel }.Where(p => p.activeSelf).Select(p => p.name));

    /// <summary>
    /// Counts the level buttons made interactable again after the menu's build turned all ten off.
    /// LevelChecker is only found while LevelSelectPanel is active in the hierarchy; otherwise this
    /// throws.
    /// </summary>
    static int Unlocked() => Object.FindObjectOfType<LevelChecker>().Levels.Count(l => l.GetComponent<Button>().interactable);
}

// The scenes' objects as their scene files hold them: the splash (build index 0), the levels (1 to
// 10) and the menu (11).
public static class Scenes
{
    /// <summary>
    /// Root object of the scene being built. Obj parents to it by default, and the next sceneLoaded
    /// replaces it.
    /// </summary>
    static GameObject root;

    public static void Install() => SceneManager.sceneLoaded += (scene, mode) =>
    {
        root = new GameObject("Scene " + scene.buildIndex);
        // The root stays inactive while components are added and fields set, because the stub
        // delivers Awake and OnEnable as soon as a component joins an active object. Activating it
        // at the end starts the scripts with their fields already in place.
        root.SetActive(false);
        // Index 0 is the splash and 11 the menu. Any other index, including ones outside 1 to 10,
        // is built as a level.
        if (scene.buildIndex == 0) Splash();
        else if (scene.buildIndex == 11) Menu();
        else Level(scene.buildIndex);
        root.SetActive(true);
    };

    // An object of the scene being built, under its root unless another parent is given.
    static GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        // The object's own flag is set before parenting. Under the inactive root it changes
        // nothing scripts see until the root is activated.
        obj.SetActive(active);
        obj.transform.parent = (parent ?? root).transform;
        return obj;
    }

    static T Add<T>(string name, bool active = true, GameObject parent = null) where T : Component, new() => Obj(name, active, parent).AddComponent<T>();

    static void Splash()
    {
        Obj("ChartboostTimer");
        SplashController splash = Add<SplashController>("Splash");
        splash.isSplash = true;
        splash.FadeObject = Add<EasyTween>("Fade", false).gameObject;
    }

    static void Menu()
    {
        HomeButtonControllers home = Add<HomeButtonControllers>("Menu");
        home.FadeObject = Add<EasyTween>("Fade").gameObject;
        home.GameLoadingPanel = Obj("GameLoadingPanel", false);
        home.MainMenuPanel = Obj("MainMenuPanel", false);
        // Both menu elements start inactive, so an open call toggles each of them on.
        home.MainMenuPanel.AddComponent<MainMenuAnim>().MenuElements = new[] { Add<EasyTween>("Title", false, home.MainMenuPanel), Add<EasyTween>("Buttons", false, home.MainMenuPanel) };
        SplashController loading = home.GameLoadingPanel.AddComponent<SplashController>();
        loading.PreviousPanel = home.GameLoadingPanel;
        loading.CurrentPanel = home.MainMenuPanel;
        loading.FadeObject = home.FadeObject;
        home.LevelSelectPanel = Obj("LevelSelectPanel", false);
        LevelChecker checker = home.LevelSelectPanel.AddComponent<LevelChecker>();
        // Ten buttons, Level 1 to Level 10, under the level select panel. The next line locks all
        // of them, so the unlocked count stays at zero until something sets one back.
        checker.Levels = Enumerable.Range(1, 10).Select(i => Add<Button>("Level " + i, true, home.LevelSelectPanel).gameObject).ToArray();
        checker.Levels.ToList().ForEach(l => l.GetComponent<Button>().interactable = false);
        home.LevelLoadPanel = Obj("LevelLoadPanel", false);
        home.AsyncProgress = Add<Text>("AsyncProgress", true, home.LevelLoadPanel);
        home.LoadImage = Add<Image>("LoadImage", true, home.LevelLoadPanel);
        PurchaseCoins shop = Add<PurchaseCoins>("Shop");
        shop.RemoveAdds_ID = "remove_ads";
        shop.Both = "unlock_all_and_remove_ads";
        shop.UnlockAllLevelsPurchase = Obj("UnlockAllLevels", true, shop.gameObject);
        shop.RemoveAdds = Obj("RemoveAds", true, shop.gameObject);
        shop.Doboth = Obj("DoBoth", true, shop.gameObject);
        shop.RewardedVideoButton = Obj("RewardedVideoButton", true, shop.gameObject);
        shop.RewardVideoPOpup = Obj("RewardVideoPopup", false);
        shop.VideoNotAvalible = Obj("VideoNotAvailable", false);
        Add<exit>("Exit");
    }

    static void Level(int index)
    {
        GameManager gm = Add<GameManager>("GameManager");
        UIController ui = Add<UIController>("UI");
        gm.uicontroller = ui;
        // One enemy, matching the single Enemy object built below.
        gm.LevelEnemies = 1;
        gm.Txt_Chapter = "Chapter " + index;
        gm.Txt_LvlDescription = "Clear the way to the gate";
        gm.StartPanelText = "Level " + index;
        ui.GM = gm;
        ui.PickButton = Obj("PickButton", false);
        ui.ShurikenButton = Obj("ShurikenButton", false);
        ui.ActionButton = Obj("ActionButton", false);
        ui.Level_Start = Obj("Level_Start", false);
        ui.Level_Complete = Obj("Level_Complete", false);
        ui.Level_Fail = Obj("Level_Fail", false);
        ui.Level_Load = Obj("Level_Load", false);
        ui.Level_Pause = Obj("Level_Pause", false);
        ui.LastPanel = Obj("LastPanel", false);
        ui.FadeObj = Obj("Fade", false);
        ui.Level_Intro = Add<Animator>("Level_Intro").gameObject;
        ui.B_Pause = Obj("B_Pause");
        ui.MinimapCamera = Obj("MinimapCamera");
        ui.AsyncProgress = Add<Text>("AsyncProgress", true, ui.Level_Load);
        ui.AsyncImage = Add<Image>("AsyncImage", true, ui.Level_Load);
        ui.Txt_Chapter = Add<Text>("Txt_Chapter", true, ui.Level_Start);
        ui.Txt_LvlDescription = Add<Text>("Txt_LvlDescription", true, ui.Level_Start);
        ui.TextStartPanelText = Add<Text>("TextStartPanelText", true, ui.Level_Start);
        ui.TC = Add<TouchController>("TouchController");
        // A single stick for the touch controller.
        ui.TC.sticks = new[] { new TouchStick() };

        DistanceCalculator player = Add<DistanceCalculator>("Player");
        // This tag matches the win trigger's Tag set below.
        player.gameObject.tag = "Player";
        player.gameObject.AddComponent<Collider>();
        player.Companion = Obj("Companion");
        // The player stays at the origin, so DistanceCalculator reports a companion distance of 5
        // (a 3-4-5 triangle).
        player.Companion.transform.position = new Vector3(3, 0, 4);
        // EnemyRange is a child of the player, so deactivating the player deactivates it too.
        Add<EnemyVisiblity>("EnemyRange", true, player.gameObject);
        GameObject enemy = Obj("Enemy");
        enemy.tag = "Enemy";
        // Ten units straight ahead of the player at the origin.
        enemy.transform.position = new Vector3(0, 0, 10);
        enemy.AddComponent<Collider>();
        enemy.AddComponent<OnEnemyDead>();
        TriggerSystem win = Add<TriggerSystem>("WinTrigger");
        win.transform.position = new Vector3(0, 0, 50);
        win.Tag = "Player";
        win.WinTrigger = true;
    }
}
