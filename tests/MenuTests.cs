/*
 * Checks the splash screen and the menu scene at build index 11: the timed panel changes of
 * HomeButtonControllers, the level buttons LevelChecker opens, and the reward video and purchases
 * of PurchaseCoins. PlayerPrefs carries the unlock count and purchase flags across scene loads,
 * and GameManager.MenuScreen picks the panel the menu opens on before being cleared. Calls to ads,
 * analytics, links, billing and quitting are checked by the lines they leave in Log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : GameTest
{
    static HomeButtonControllers Home => Object.FindObjectOfType<HomeButtonControllers>();
    static PurchaseCoins Shop => Object.FindObjectOfType<PurchaseCoins>();
    /// <summary>
    /// Counts interactable level buttons, which is how many levels the select panel shows as open.
    /// </summary>
    static int Unlocked => Object.FindObjectOfType<LevelChecker>().Levels.Count(l => l.GetComponent<Button>().interactable);

    // The menu scene opened on its level select, as Btn_LevelSelect leaves it.
    static void LevelSelect()
    {
        // Set before loading because the menu reads it when the scene starts.
        GameManager.MenuScreen = "LevelSelect";
        Load(11);
    }

    [Fact]
    public void SplashFadesDestroysTheTimerAndLoadsTheMenu()
    {
        Load(0);
        GameObject fade = Object.FindObjectOfType<SplashController>().FadeObject;
        // At 4 seconds the fade is up and the timer object still exists; by 6 the timer is
        // destroyed and the fade gone, and the next frame loads the menu.
        EngineHost.Run(4);
        Assert.True(fade.activeSelf);
        Assert.NotNull(GameObject.Find("ChartboostTimer"));
        EngineHost.Run(2);
        Assert.Null(GameObject.Find("ChartboostTimer"));
        Assert.False(fade.activeSelf);
        EngineHost.Run(0);
        Assert.Equal(11, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void LoadingPanelOpensTheMainMenu()
    {
        Load(11);
        // With no MenuScreen set, the loading panel and fade show by 4 seconds and the main menu
        // with all its elements by 5.
        EngineHost.Run(4);
        Assert.True(Home.FadeObject.activeSelf);
        Assert.True(Home.GameLoadingPanel.activeSelf);
        EngineHost.Run(1);
        Assert.False(Home.GameLoadingPanel.activeSelf);
        Assert.True(Home.MainMenuPanel.activeSelf);
        Assert.All(Home.MainMenuPanel.GetComponent<MainMenuAnim>().MenuElements, e => Assert.True(e.gameObject.activeSelf));
    }

    [Theory]
    [InlineData("LevelSelect", "LevelSelectPanel")]
    [InlineData("MainMenu", "GameLoadingPanel")]
    [InlineData("", "GameLoadingPanel")]
    public void MenuScreenPicksTheOpeningPanel(string menuScreen, string panel)
    {
        GameManager.MenuScreen = menuScreen;
        Load(11);
        GameObject[] panels = { Home.GameLoadingPanel, Home.MainMenuPanel, Home.LevelSelectPanel };
        // Single fails unless exactly one of the three panels is active; the rows show only
        // LevelSelect changes the panel, any other value, empty included, opening the loading
        // panel.
        Assert.Equal(panel, panels.Single(p => p.activeSelf).name);
        // The value is cleared on opening, so the next visit starts on the loading panel unless it
        // is set again.
        Assert.Equal("", GameManager.MenuScreen);
        Assert.False(Home.FadeObject.activeSelf);
        Assert.Contains("interstitial 0", Log);
        Assert.Contains("banner 8", Log);
    }

    [Fact]
    public void PlayClosesTheMainMenuAndOpensTheLevelSelect()
    {
        Load(11);
        // These two runs reach the main menu, as in the loading panel test.
        EngineHost.Run(4);
        EngineHost.Run(1);
        Home.BtnPlay();
        // Play hides the menu elements at once, fades after 1 second with the main menu still up,
        // and swaps to the level select a second later.
        Assert.All(Home.MainMenuPanel.GetComponent<MainMenuAnim>().MenuElements, e => Assert.False(e.gameObject.activeSelf));
        EngineHost.Run(1);
        Assert.True(Home.FadeObject.activeSelf);
        Assert.True(Home.MainMenuPanel.activeSelf);
        EngineHost.Run(1);
        Assert.False(Home.MainMenuPanel.activeSelf);
        Assert.True(Home.LevelSelectPanel.activeSelf);
        Assert.False(Home.FadeObject.activeSelf);
        Assert.Contains("interstitial 1", Log);
        Assert.Contains(": PlayClicked", Log);
    }

    [Fact]
    public void BackReturnsToTheLoadingPanel()
    {
        LevelSelect();
        Home.BtnBack();
        Assert.True(Home.FadeObject.activeSelf);
        EngineHost.Run(1);
        Assert.True(Home.GameLoadingPanel.activeSelf);
        Assert.False(Home.LevelSelectPanel.activeSelf);
        Assert.False(Home.FadeObject.activeSelf);
    }

    [Fact]
    public void LevelLoaderShowsTheProgressAndLoadsTheLevel()
    {
        LevelSelect();
        HomeButtonControllers home = Home;
        home.LevelLoader(3);
        Assert.False(home.LevelSelectPanel.activeSelf);
        Assert.True(home.LevelLoadPanel.activeSelf);
        EngineHost.Run(0.1f);
        // After 0.1 seconds the bar and text agree at a quarter: 0.25 fill, shown as 25%.
        Assert.Equal("25%", home.AsyncProgress.text);
        Assert.Equal(0.25f, home.LoadImage.fillAmount);
        EngineHost.Run(0.1f, 3);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Assert.Contains("interstitial 2", Log);
        Assert.Contains("banner hidden", Log);
    }

    [Fact]
    public void LinksOpenTheirOwnUrls()
    {
        Load(11);
        Home.Rateus();
        Home.Moregames();
        Home.Policy_Btn();
        // Distinct makes the count fail if two buttons opened the same address.
        Assert.Equal(3, Log.Split('\n').Where(l => l.StartsWith("OpenURL http")).Distinct().Count());
        Assert.Contains(": RateUSClicked", Log);
        Assert.Contains(": MoreGames", Log);
        Assert.Contains(": Policy", Log);
    }

    [Fact]
    public void QuitExitsTheApplication()
    {
        Load(11);
        Home.Quit();
        Assert.Contains("Application.Quit", Log);
    }

    [Fact]
    public void LevelButtonsFollowTheSavedUnlockCount()
    {
        LevelSelect();
        // A fresh save opens only level 1; a changed count shows only once the panel is enabled
        // again, hence the off and on.
        Assert.Equal(1, Unlocked);
        PlayerPrefs.SetInt("LevelsUnlocked", 3);
        Home.LevelSelectPanel.SetActive(false);
        Home.LevelSelectPanel.SetActive(true);
        Assert.Equal(3, Unlocked);
    }

    [Fact]
    public void RewardedVideoUnlocksOneMoreLevel()
    {
        LevelSelect();
        // The string picks the action: showpopup and hidePopup toggle the popup, showad plays the
        // reward, raising the saved count from 1 to 2 and the open buttons with it.
        Shop.WatchVideo("showpopup");
        Assert.True(Shop.RewardVideoPOpup.activeSelf);
        Shop.WatchVideo("hidePopup");
        Assert.False(Shop.RewardVideoPOpup.activeSelf);
        Shop.WatchVideo("showad");
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.Equal(2, Unlocked);
    }

    [Fact]
    public void RewardChangesNothingAtTheLastLevelOrWithNoAdReady()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 10);
        LevelSelect();
        // At 10 the reward adds nothing; with no ad ready, the not-available notice shows for 1
        // second and the count stays.
        Shop.WatchVideo("showad");
        Assert.Equal(10, PlayerPrefs.GetInt("LevelsUnlocked"));

        PlayerPrefs.SetInt("LevelsUnlocked", 1);
        Advertisement.ready = false;
        Shop.WatchVideo("showad");
        Assert.True(Shop.VideoNotAvalible.activeSelf);
        EngineHost.Run(1);
        Assert.False(Shop.VideoNotAvalible.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsUnlocked", 1));
    }

    [Fact]
    public void BillingAnswersUnpaidSoNothingUnlocks()
    {
        LevelSelect();
        Shop.UnlockedAllLevels();
        Shop.RemoveAdsPermanent();
        Shop.BothUnlock();
        Shop.BuyCoins10000();
        Shop.BuyCoins3000DUMMY();
        // Five requests, five unpaid answers: no level opens, every offer stays visible and the
        // three purchase flags sum to 0.
        Assert.Equal(5, Log.Split('\n').Count(l => l.EndsWith(" not paid")));
        Assert.Equal(1, Unlocked);
        Assert.True(Shop.UnlockAllLevelsPurchase.activeSelf && Shop.RemoveAdds.activeSelf && Shop.Doboth.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("AllLevelsUnlocked") + PlayerPrefs.GetInt("ShowAds") + PlayerPrefs.GetInt("DidBoth"));
    }

    /// <summary>
    /// Rows: the test item opens all 10 levels only; remove_ads sets ShowAds to 1 and hides its
    /// offer; the combined item does both and sets DidBoth; an unknown id changes nothing. Every
    /// known id hides the combined offer.
    /// </summary>
    [Theory]
    [InlineData("android.test.purchased", 10, 0, false)]
    [InlineData("remove_ads", 1, 1, false)]
    [InlineData("unlock_all_and_remove_ads", 10, 1, true)]
    [InlineData("unknown", 1, 0, false)]
    public void PaidPurchaseUnlocksWhatWasBoughtAndHidesItsOffers(string id, int unlocked, int adsRemoved, bool both)
    {
        LevelSelect();
        Shop.PurchaseSuccessful(id);
        Assert.Equal(unlocked, Unlocked);
        Assert.Equal(adsRemoved, PlayerPrefs.GetInt("ShowAds"));
        Assert.Equal(both, PlayerPrefs.GetInt("DidBoth") == 1);
        Assert.Equal(unlocked == 10, PlayerPrefs.GetInt("AllLevelsUnlocked") == 1 && !Shop.UnlockAllLevelsPurchase.activeSelf);
        Assert.Equal(adsRemoved == 1, !Shop.RemoveAdds.activeSelf);
        Assert.Equal(id != "unknown", !Shop.Doboth.activeSelf);

        // A new visit to the menu hides the offers already bought.
        Load(11);
        // After the reload the offers stay hidden, read back from the saved flags.
        Assert.Equal(id != "unknown", !Shop.Doboth.activeSelf);
        Assert.Equal(adsRemoved == 1, !Shop.RemoveAdds.activeSelf);
    }
}
