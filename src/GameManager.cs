using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public static string MenuScreen = string.Empty;
    public UIController uicontroller;
    private static UIController UC;


    /// <summary>
    /// Static state outlives scene loads; Awake resets only AllowMovement and EnemiesToKill, not
    /// this list or the flags.
    /// </summary>
    public static List<GameObject> EnemiesInRange = new List<GameObject>();

    public static bool Level_Complete = false;
    public static bool Level_Failed = false;
    public static int EnemiesKilled = 0;
    public static int EnemiesToKill = 0;

    public int LevelEnemies;        // This is the total number of enemies for the current level

    public static bool AllowMovement = true; // If false the player will not be able to Move

    public string Txt_Chapter; //Name is the same to the Chapter Name in the Main Menu
    public string Txt_LvlDescription; // This is the level description shown in the level start panel
    public string StartPanelText; //this is the Level Name on the Start Panel

    // Use this for initialization
    void Awake()
    {
        AllowMovement = true;
        // The static copy lets the static button methods reach this instance's UIController; the
        // last GameManager to wake wins.
        UC = uicontroller;
        EnemiesToKill = LevelEnemies;
    }

    // Update is called once per frame
    void Update()
    {
        if (Level_Complete)
        {
            
            // The flag is cleared in the same frame, so each setting starts the coroutine only
            // once.
            StartCoroutine("LevelComplete");
            Level_Complete = false;

        }

        if (Level_Failed)
        {
            StartCoroutine("LevelFail");
            Level_Failed = false;
        }
    }

    //Displays
    public IEnumerator LevelComplete()
    {
        // Pause, fade, then wait two seconds so the result panel shows after the fade has run.
        yield return new WaitForSeconds(1);
        UC.ActivateFade();
        yield return new WaitForSeconds(2);
        UC.LevelComplete();


    }

    public IEnumerator LevelFail()
    {
        yield return new WaitForSeconds(1);
        UC.ActivateFade();
        if (UC.MinimapCamera != null)
        {
            UC.MinimapCamera.SetActive(false);
        }
        yield return new WaitForSeconds(2);
        UC.LevelFail();

    }

    #region ActionButton System

    public static void ShurikenBtn(bool con)
    {
        // UC stays null until a GameManager has run Awake.
        UC.Shuriken(con);
    }

    /// <summary>
    /// Shows the shuriken button only while at least one enemy is in range.
    /// </summary>
    public static void ShurikenBtn()
    {
        if (EnemiesInRange.Count > 0)
        {
            ShurikenBtn(true);
        }
        else
        {
            ShurikenBtn(false);
        }
    }

    public static void ActionBtn(bool con)
    {
        UC.Action(con);
    }

    #endregion
}
