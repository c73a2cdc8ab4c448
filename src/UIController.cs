/*
 * Runs a level's in-game UI: Start plays the intro and fills the start panel from GM, the
 * completion, failure and pause handlers show their panels, request an interstitial ad and log to
 * Firebase Analytics, and the Btn_ handlers load another scene. Those load handlers reset the
 * static GameManager counters, set bartrue and start LoadScene, after which Update shows the async
 * load progress each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Analytics;

public class UIController : MonoBehaviour
{

    // PURPOSE : Assign all the variables here

    public GameManager GM;
    public GameObject PickButton,ShurikenButton,ActionButton;
    public GameObject Level_Start,Level_Complete,Level_Fail,Level_Load,Level_Intro,Level_Pause;
    public GameObject B_Pause;

    public GameObject FadeObj;
    public Text AsyncProgress;
    public Image AsyncImage;
    /// <summary>
    /// Set by LoadScene and read by Update only once bartrue is on.
    /// </summary>
    AsyncOperation async;
    bool bartrue;
    public Text Txt_Chapter, Txt_LvlDescription;
    public GameObject MinimapCamera;
    public GameObject LastPanel;
    public TouchController TC;
    public Text TextStartPanelText;

    // PURPOSE :  Assign starting Level details and start canvas references

    void Start()
    {
        
        StartCoroutine("Intro");
        Txt_Chapter.text = GM.Txt_Chapter;
        Txt_LvlDescription.text = GM.Txt_LvlDescription;
        TextStartPanelText.text = GM.StartPanelText;

        FirebaseAnalytics.LogEvent("LevelProgression", "Started", "Level" + SceneManager.GetActiveScene().buildIndex);
    
}

    // PURPOSE : Loading progress display

    void Update()
    {
        if (bartrue)
        {
            // progress runs from 0 to 1; 0.45 shows as 45% and fills the bar to 0.45.
            AsyncProgress.text = ((int)(async.progress * 100)) + "%";
            AsyncImage.fillAmount = async.progress;
        }
    }

    public void Action(bool Con)
    {
        ActionButton.SetActive(Con);
    }
    public void Shuriken(bool Con)
    {
        ShurikenButton.SetActive(Con);
    }

    public void ActivateFade()
    {
        FadeObj.SetActive(true);
    }

    // PURPOSE : Once a level is complete, do these functions

    public void LevelComplete()
    {
        TC.sticks[0].DisableGUI();

        if (MinimapCamera != null)
        {
            MinimapCamera.SetActive(false);
        }


        // Advances the unlock only from the newest unlocked level and never past 10: finishing
        // scene 3 with LevelsUnlocked at 3 stores 4, while replaying scene 2 leaves it at 3.
        if (PlayerPrefs.GetInt("LevelsUnlocked", 1) == SceneManager.GetActiveScene().buildIndex && PlayerPrefs.GetInt("LevelsUnlocked", 1) < 10)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", SceneManager.GetActiveScene().buildIndex + 1);
        }
        // Build index 10, the highest the unlock cap reaches, shows LastPanel in place of the
        // usual completion panel.
        if (SceneManager.GetActiveScene().buildIndex == 10)
        {
            LastPanel.SetActive(true);
        }
        else
        {
            Level_Complete.SetActive(true);
        }
        ConsoliAds.Instance.ShowInterstitial(4);


        FirebaseAnalytics.LogEvent("LevelProgression", "Complete", "Level" + SceneManager.GetActiveScene().buildIndex);


    }

    public void LevelFail()
    {
        TC.sticks[0].DisableGUI();

        if (MinimapCamera != null)
        {
            MinimapCamera.SetActive(false);
        }
        Level_Fail.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(5);

        FirebaseAnalytics.LogEvent("LevelProgression", "Failed", "Level" + SceneManager.GetActiveScene().buildIndex);
    }

    // PURPOSE : Intraction to Pause State 

    public void Btn_Pause()
    {
        TC.sticks[0].DisableGUI();

        B_Pause.SetActive(false);
        // Any WaitForSeconds wait stalls while the scale stays 0; LoadScene sets it back to 1.
        Time.timeScale = 0;
        Level_Pause.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(3);

        FirebaseAnalytics.LogEvent("LevelDesignEvents", "Level"+ SceneManager.GetActiveScene().buildIndex.ToString(), ": PauseClicked");
    }


    /// <summary>
    /// Holds the intro animation still for five seconds, lets it play for one, then swaps the intro
    /// panel for the start panel; both waits use scaled time.
    /// </summary>
    public IEnumerator Intro()
    {
        Level_Intro.GetComponent<Animator>().speed = 0;
        yield return new WaitForSeconds(5);

        Level_Intro.GetComponent<Animator>().speed = 1;
        yield return new WaitForSeconds(1);

        Level_Start.SetActive(true);
        Level_Intro.SetActive(false);
    }
    public void Btn_Restart()
    {
        // Set before the coroutine starts; StartCoroutine runs LoadScene up to its first yield at
        // once, so async is assigned before the next Update reads it.
        bartrue = true;      
        // These statics outlive the scene load, so they are reset before the next scene counts
        // kills again.
        GameManager.EnemiesKilled = 0;
        GameManager.EnemiesInRange.Clear();
        Level_Load.SetActive(true);

        StartCoroutine("LoadScene", SceneManager.GetActiveScene().buildIndex);
    }
    public void Btn_Next()
    {
        bartrue = true;
        GameManager.EnemiesKilled = 0;
        GameManager.EnemiesInRange.Clear();
        Level_Load.SetActive(true);
        // Kept in a static so the choice survives loading build index 11; Btn_Next and
        // Btn_LevelSelect load the same scene with the same screen.
        GameManager.MenuScreen = "LevelSelect";

        StartCoroutine("LoadScene", 11);
    }
    public void Btn_LevelSelect()
    {
        bartrue = true;
        GameManager.EnemiesKilled = 0;
        GameManager.EnemiesInRange.Clear();
        Level_Load.SetActive(true);
        GameManager.MenuScreen = "LevelSelect";

        StartCoroutine("LoadScene", 11);
    }
    public void Btn_MainMenu()
    {
        bartrue = true;
        GameManager.EnemiesKilled = 0;
        GameManager.EnemiesInRange.Clear();
        Level_Load.SetActive(true);
        GameManager.MenuScreen = "MainMenu";

        StartCoroutine("LoadScene", 11);
    }
    IEnumerator LoadScene(int Level)
    {
        // A pause sets the time scale to 0, and it outlives the scene.
        Time.timeScale = 1;
        async = SceneManager.LoadSceneAsync(Level);
        yield return null;
    }
}
