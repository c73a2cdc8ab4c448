/*
 * Drives the menu scene's panel flow. On wake, the static GameManager.MenuScreen decides whether
 * the loading panel or the level-select panel shows first, and ads are requested. Buttons start
 * coroutines that fade between panels with timed waits on the FadeObject tween, open external
 * pages and log each click to Firebase Analytics. Picking a level starts an async scene load, and
 * from then on Update copies its progress into the percentage text and the fill image every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Firebase.Analytics;
public class HomeButtonControllers : MonoBehaviour
{
    public GameObject GameLoadingPanel;
    public GameObject MainMenuPanel;
    public GameObject LevelSelectPanel;
    public GameObject FadeObject;
    public GameObject LevelLoadPanel;
    public Text AsyncProgress;
    public Image LoadImage;
    /// <summary>
    /// Update reads async only while bartrue is true, and both are set together in
    /// LevelSelection_To_GamePlay, so async is never read before it exists.
    /// </summary>
    AsyncOperation async;
    bool bartrue;

    private void Awake()
    {
        // MenuScreen is cleared after a match so the request applies to this load only; the
        // fallback branch shows the loading panel and leaves the value as it is.
        if (GameManager.MenuScreen == "MainMenu")
        {
            FadeObject.SetActive(false);
            GameLoadingPanel.SetActive(true);
            GameManager.MenuScreen = string.Empty;
        }
        else if (GameManager.MenuScreen == "LevelSelect")
        {
            FadeObject.SetActive(false);
            LevelSelectPanel.SetActive(true);
            GameManager.MenuScreen = string.Empty;
        }
        else
        {
            FadeObject.SetActive(false);
            GameLoadingPanel.SetActive(true);
        }
        ConsoliAds.Instance.ShowInterstitial(0);
        ConsoliAds.Instance.ShowBanner(8);
    }

    public void Quit()
    {
        FindObjectOfType<exit>().Exit();
    }
    void Update()
    {
        if (bartrue)
        {
            // progress runs from 0 to 1, and the int cast truncates, so 0.456 shows as 45%.
            AsyncProgress.text = ((int)(async.progress * 100)).ToString() + "%";
            LoadImage.fillAmount = async.progress;
        }
    }

    public void BtnPlay()
    {
        // The coroutine spans about three seconds of waits, while the ad request and event log
        // below run immediately.
        StartCoroutine("MainMenu_To_LevelSelection");
        ConsoliAds.Instance.ShowInterstitial(1);
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "MainMenuPanel", ": PlayClicked");
    }

    public void Rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.ultimate.ninja.survival");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "MainMenuPanel", ": RateUSClicked");
    }

    public void Moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "MainMenuPanel", ": MoreGames");
    }

    public void Policy_Btn()
    {
        Application.OpenURL("http://examplestudio.example/privacy.html");
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents", "MainMenuPanel", ": Policy");
    }

    public void BtnBack()
    {
        StartCoroutine("LevelSelection_To_MainMenu");

    }

    public void LevelLoader(int levelIndex)
    {
        // The string overload passes levelIndex as the coroutine's single argument, which becomes
        // the build index given to LoadSceneAsync.
        StartCoroutine("LevelSelection_To_GamePlay", levelIndex);
        ConsoliAds.Instance.ShowInterstitial(2);
        ConsoliAds.Instance.HideBanner();
        FirebaseAnalytics.LogEvent("MainMenuDesignEvents","MainMenuPanel", ": LevelClicked" + levelIndex.ToString());
    }

    public IEnumerator MainMenu_To_LevelSelection()
    {
        MainMenuPanel.GetComponent<MainMenuAnim>().MainMenuCloseAnim();
        // Each one-second wait lets the previous animation play out; the panel swap sits between
        // two fade toggles so it happens while the fade covers the screen.
        yield return new WaitForSeconds(1f);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        MainMenuPanel.SetActive(false);
        LevelSelectPanel.SetActive(true);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
    }

    public IEnumerator LevelSelection_To_MainMenu()
    {
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        yield return new WaitForSeconds(1f);
        GameLoadingPanel.SetActive(true);
        LevelSelectPanel.SetActive(false);
        FadeObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
    }

    public IEnumerator LevelSelection_To_GamePlay(int LevelIndex)
    {
        LevelSelectPanel.SetActive(false);
        LevelLoadPanel.SetActive(true);
        bartrue = true;
        // With default settings the loaded scene activates when loading finishes and replaces this
        // one; the yield only ends the coroutine.
        async = SceneManager.LoadSceneAsync(LevelIndex);
        yield return null;
    }
}
