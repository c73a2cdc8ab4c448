/*
 * Drives the level scenes through their UI and the game's shared state: the intro, complete and
 * fail sequences, pause, the buttons that load scenes, and the enemy range and death rules. Each
 * test loads a scene by build index, finds its UIController, sets GameManager's static flags or
 * counts as play would, then advances engine time with EngineHost.Run to reach each timed step.
 * Enemies enter and leave range through trigger messages sent to the object named EnemyRange, and
 * PlayerPrefs carries the unlock count that finishing a level raises.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : GameTest
{
    /// <summary>
    /// Looked up on each use, so after a scene reload it finds the new scene's controller; the
    /// pause test reads it again for that reason.
    /// </summary>
    static UIController UI => Object.FindObjectOfType<UIController>();

    /// <summary>
    /// Sends the message physics would, with the enemy's own Collider, so the enemy needs one; pass
    /// OnTriggerExit to leave range.
    /// </summary>
    static void EnterRange(GameObject enemy, string message = "OnTriggerEnter") =>
        GameObject.Find("EnemyRange").SendMessage(message, enemy.GetComponent<Collider>());

    [Fact]
    public void LevelStartShowsTheTextsAndRunsTheIntro()
    {
        Load(2);
        UIController ui = UI;
        Assert.Equal("Chapter 2", ui.Txt_Chapter.text);
        Assert.Equal("Clear the way to the gate", ui.Txt_LvlDescription.text);
        Assert.Equal("Level 2", ui.TextStartPanelText.text);
        // The intro animator is held at speed 0 until 5 seconds have run, and the start panel
        // takes the intro's place one second later.
        Assert.Equal(0, ui.Level_Intro.GetComponent<Animator>().speed);
        EngineHost.Run(5);
        Assert.Equal(1, ui.Level_Intro.GetComponent<Animator>().speed);
        Assert.False(ui.Level_Start.activeSelf);
        EngineHost.Run(1);
        Assert.True(ui.Level_Start.activeSelf);
        Assert.False(ui.Level_Intro.activeSelf);
        Assert.Contains("LevelProgression Started Level2", Log);
    }

    [Fact]
    public void LevelCompleteFadesThenShowsThePanelAndUnlocksTheNextLevel()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        Load(3);
        UIController ui = UI;
        // Setting the flag is enough: the next frame consumes it and resets it to false, so the
        // sequence starts once; the fade shows after 1 second and the panel after 2 more.
        GameManager.Level_Complete = true;
        EngineHost.Run(0);
        Assert.False(GameManager.Level_Complete);
        EngineHost.Run(1);
        Assert.True(ui.FadeObj.activeSelf);
        Assert.False(ui.Level_Complete.activeSelf);
        EngineHost.Run(2);
        Assert.False(ui.TC.sticks[0].guiVisible);
        Assert.False(ui.MinimapCamera.activeSelf);
        // The saved count was 3 and this is level 3, so it rises to 4.
        Assert.Equal(4, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(ui.Level_Complete.activeSelf);
        Assert.Contains("interstitial 4", Log);
    }

    /// <summary>
    /// Rows: level 3 with 5 saved leaves 5, since an older level unlocks nothing; level 9 with 9
    /// saved raises it to 10; level 10 stays at 10 and shows LastPanel, with Level_Complete left
    /// inactive, which GameObject.Find reports as null.
    /// </summary>
    [Theory]
    [InlineData(3, 5, 5, "Level_Complete")]
    [InlineData(9, 9, 10, "Level_Complete")]
    [InlineData(10, 10, 10, "LastPanel")]
    public void OnlyTheNewestLevelBelowTenUnlocksTheNextAndTheLastShowsLastPanel(int level, int saved, int unlocked, string panel)
    {
        PlayerPrefs.SetInt("LevelsUnlocked", saved);
        Load(level);
        UI.LevelComplete();
        Assert.Equal(unlocked, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.True(GameObject.Find(panel).activeSelf);
        Assert.Equal(panel == "LastPanel", GameObject.Find("Level_Complete") == null);
    }

    [Fact]
    public void LevelFailedFadesThenShowsTheFailPanel()
    {
        Load(1);
        UIController ui = UI;
        GameManager.Level_Failed = true;
        // The first frame consumes the flag; the fade and hidden minimap come a second later and
        // the fail panel 2 seconds after that.
        EngineHost.Run(0);
        EngineHost.Run(1);
        Assert.True(ui.FadeObj.activeSelf);
        Assert.False(ui.MinimapCamera.activeSelf);
        Assert.False(ui.Level_Fail.activeSelf);
        EngineHost.Run(2);
        Assert.True(ui.Level_Fail.activeSelf);
        Assert.Contains("interstitial 5", Log);
    }

    [Fact]
    public void PauseStopsGameTime()
    {
        Load(1);
        UIController ui = UI;
        ui.Btn_Pause();
        Assert.False(ui.TC.sticks[0].guiVisible);
        Assert.False(ui.B_Pause.activeSelf);
        Assert.True(ui.Level_Pause.activeSelf);
        Assert.Contains("interstitial 3", Log);
        // Time run while paused brings no start panel; after Restart the reloaded level runs
        // normally and its own start panel shows.
        EngineHost.Run(1, 10);
        Assert.False(ui.Level_Start.activeSelf);
        ui.Btn_Restart();
        EngineHost.Run(0, 4);
        EngineHost.Run(1, 7);
        Assert.True(UI.Level_Start.activeSelf);
    }

    [Theory]
    [InlineData("Btn_Restart", 4, "")]
    [InlineData("Btn_Next", 11, "LevelSelectPanel")]
    [InlineData("Btn_LevelSelect", 11, "LevelSelectPanel")]
    [InlineData("Btn_MainMenu", 11, "GameLoadingPanel")]
    public void LoadButtonsResetTheLevelAndLoadTheirScene(string button, int scene, string panel)
    {
        Load(4);
        UIController ui = UI;
        GameManager.EnemiesKilled = 2;
        GameManager.EnemiesInRange.Add(GameObject.Find("Enemy"));
        typeof(UIController).GetMethod(button).Invoke(ui, null);
        // Each button is called by name through reflection, so it must stay a public method with
        // no parameters. Every one resets the kill count and range list and shows the load panel,
        // reading 25% after 0.1 seconds; Restart reloads build index 4, the others open menu scene
        // 11 on the row's panel.
        Assert.Equal(0, GameManager.EnemiesKilled);
        Assert.Empty(GameManager.EnemiesInRange);
        Assert.True(ui.Level_Load.activeSelf);
        EngineHost.Run(0.1f);
        Assert.Equal("25%", ui.AsyncProgress.text);
        EngineHost.Run(0.1f, 3);
        Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        Assert.True(panel == "" || GameObject.Find(panel) != null);
    }

    [Fact]
    public void ShurikenButtonShowsWhileAnEnemyIsInRange()
    {
        Load(1);
        UIController ui = UI;
        GameObject first = GameObject.Find("Enemy"), second = Obj("Second");
        second.tag = "Enemy";
        second.AddComponent<Collider>();
        EnterRange(first);
        EnterRange(second);
        // Range keeps enemies in the order they entered, and the shuriken button stays up until
        // the last one leaves.
        Assert.Equal(new[] { first, second }, GameManager.EnemiesInRange);
        Assert.True(ui.ShurikenButton.activeSelf);
        EnterRange(first, "OnTriggerExit");
        Assert.True(ui.ShurikenButton.activeSelf);
        EnterRange(second, "OnTriggerExit");
        Assert.False(ui.ShurikenButton.activeSelf);
        // ActionBtn shows or hides the action button directly, apart from range.
        GameManager.ActionBtn(true);
        Assert.True(ui.ActionButton.activeSelf);
        GameManager.ActionBtn(false);
        Assert.False(ui.ActionButton.activeSelf);
    }

    [Fact]
    public void DeadEnemyIsCountedTakenOutOfRangeAndDestroyed()
    {
        Load(1);
        GameObject enemy = GameObject.Find("Enemy");
        EnterRange(enemy);
        enemy.GetComponent<OnEnemyDead>().EnemyDead();
        Assert.Equal(1, GameManager.EnemiesKilled);
        Assert.Empty(GameManager.EnemiesInRange);
        Assert.False(UI.ShurikenButton.activeSelf);
        // Destruction waits 4 seconds, so at 3.9 the enemy remains. Unity's overloaded == is used
        // because a destroyed object compares equal to null while the C# reference stays set.
        EngineHost.Run(3.9f);
        Assert.False(enemy == null);
        EngineHost.Run(0.1f);
        Assert.True(enemy == null);
    }

    [Fact]
    public void DeadEnemyTogglesObjectsByTheirRule()
    {
        Load(1);
        GameManager.EnemiesToKill = 3;
        GameObject[] on = { Obj("all", false), Obj("this", false), Obj("two", false) };
        GameObject[] off = { Obj("all"), Obj("this"), Obj("two") };
        OnEnemyDead dead = GameObject.Find("Enemy").GetComponent<OnEnemyDead>();
        dead.ObjectsToActivate = on;
        dead.ObjectsToDeActivate = off;
        // Rules by index: 0 waits for all EnemiesToKill (3), 1 fires on this enemy's death, 2
        // waits for NoOfEnemies (2) kills.
        dead.enableAfter = new[] { OnEnemyDead.EnableAfter.AllEnemyKilled, OnEnemyDead.EnableAfter.ThisEnemyKilled, OnEnemyDead.EnableAfter.NoOfEnemyKilled };
        dead.DisableAfter = new[] { OnEnemyDead.DisAbleAfter.AllEnemyKilled, OnEnemyDead.DisAbleAfter.ThisEnemyKilled, OnEnemyDead.DisAbleAfter.NoOfEnemyKilled };
        dead.NoOfEnemies = 2;
        // The same enemy dies three times so the shared kill count runs 1, 2, 3; each string gives
        // T for activated, as FTF, FTT, then TTT, while the deactivate list mirrors it.
        foreach (string states in new[] { "FTF", "FTT", "TTT" })
        {
            dead.EnemyDead();
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(states[i] == 'T', on[i].activeSelf);
                Assert.Equal(states[i] == 'F', off[i].activeSelf);
            }
        }
    }
}
