/*
 * Makes level-select buttons interactable up to a count stored in PlayerPrefs under
 * LevelsUnlocked, which defaults to 1 so the first button opens. Each enable reapplies the stored
 * count, a reward raises it by one, and UnlockedAllLevels sets it to the full array length.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
public class LevelChecker : MonoBehaviour
{
    public GameObject[] Levels;
    public int LevelsUnlocked;

    private void OnEnable()
    {
        LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
        for (int i = 0; i < PlayerPrefs.GetInt("LevelsUnlocked", 1); i++)
        {
            Levels[i].GetComponent<Button>().interactable = true;
        }
    }

    public void RewardComplete()
    {
        // The guard caps the count at Levels.Length: with 10 levels and 9 unlocked, one reward
        // makes 10, and any later reward does nothing.
        if (LevelsUnlocked < Levels.Length)
        {
            Debug.Log("RewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 1) + 1);
            Debug.Log("afterRewardComplete" + PlayerPrefs.GetInt("LevelsUnlocked", 1));
            LevelsUnlocked = PlayerPrefs.GetInt("LevelsUnlocked", 1);
            Debug.Log(LevelsUnlocked);
            for (int i = 0; i < LevelsUnlocked; i++)
            {
                Levels[i].GetComponent<Button>().interactable = true;
            }
            FirebaseAnalytics.LogEvent("ShowReward", "RewardGive", "RewardComplete");
        }
    }

    public void UnlockedAllLevels()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", Levels.Length);
        for (int i = 0; i < Levels.Length; i++)
        {
            Levels[i].GetComponent<Button>().interactable = true;
        }
    }

    void Update()
    {

    }
}
