/*
 * Drives the purchase and rewarded-video menu: the buy methods start an in-app purchase with this
 * component as listener, PurchaseSuccessful stores the result in PlayerPrefs flags and hides the
 * buttons that no longer apply, and Start reads those same flags on later launches to hide them
 * again. Rewarded videos go through Unity Ads, and only a finished video reaches
 * LevelChecker.RewardComplete. Firebase Analytics records clicks, successes and ad failures.
 */
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

//Requried namespaces
using GSSAndroidInApp;
using UnityEngine.Advertisements;
using Firebase.Analytics;

public class PurchaseCoins : MonoBehaviour, IinAppPurchaseEvents
{
    /// <summary>
    /// These ids are compared with the id handed to PurchaseSuccessful, so each must match its
    /// store item exactly.
    /// </summary>
    public string UnlockedAllLevelsId = "android.test.purchased";
    public string RemoveAdds_ID;
    public string Both;
    public GameObject UnlockAllLevelsPurchase;
    public GameObject RemoveAdds;
    public GameObject Doboth;
    public GameObject RewardVideoPOpup;
    public GameObject VideoNotAvalible;
    public GameObject RewardedVideoButton;
    void Start()
    {
        // GetInt returns 0 for a missing key, so on a fresh install every button stays visible.
        if (PlayerPrefs.GetInt("AllLevelsUnlocked") == 1)
        {
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            Doboth.SetActive(false);
        }
        // ShowAds is set to 1 after the remove-ads purchase, so 1 here means that item was bought.
        if (PlayerPrefs.GetInt("ShowAds") == 1)
        {
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
        }
        if (PlayerPrefs.GetInt("DidBoth") == 1)
        {
            Doboth.SetActive(false);
            UnlockAllLevelsPurchase.SetActive(false);
            RemoveAdds.SetActive(false);
            RewardedVideoButton.SetActive(false);
        }
    }
    //IAP events
    public void PurchaseSuccessful(string id)
    {
        // Checked in order with the first match winning; an id matching none of the three changes
        // nothing.
        if(id== RemoveAdds_ID)
        {
            PlayerPrefs.SetInt("ShowAds", 1);
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Remove Ads Successfull", "Removeads");
        }
        else if (id == UnlockedAllLevelsId)
        {
            FindObjectOfType<LevelChecker>().UnlockedAllLevels();
            PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            Doboth.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Unlocked all level Purchased Successfully", "UnlockAllLevels");
        }
        else if (id == Both)
        {
            // The combined item repeats both single unlocks and also sets DidBoth, which makes
            // Start hide every purchase button.
            FindObjectOfType<LevelChecker>().UnlockedAllLevels();
            PlayerPrefs.SetInt("AllLevelsUnlocked", 1);
            PlayerPrefs.SetInt("ShowAds", 1);
            PlayerPrefs.SetInt("DidBoth", 1);
            RemoveAdds.SetActive(false);
            Doboth.SetActive(false);
            UnlockAllLevelsPurchase.SetActive(false);
            RewardedVideoButton.SetActive(false);
            FirebaseAnalytics.LogEvent("Purchase", "Both Successfull", "Both Purchase");
        }
    }
    /// <summary>
    /// Takes a command string from a UI button; strings other than the three below are ignored.
    /// </summary>
    public void WatchVideo(string todo)
    {
        if (todo == "showpopup")
        {
            RewardVideoPOpup.SetActive(true);
        }
        if (todo == "hidePopup")
        {
            RewardVideoPOpup.SetActive(false);
        }
        if (todo == "showad")
        {
            ShowAd();
            // The popup is hidden right after the show request, whether or not an ad was ready.
            RewardVideoPOpup.SetActive(false);
        }
    }
    public void ShowAd()
    {
        FirebaseAnalytics.LogEvent("RewardVideo", "VideoClicked", "ShowReward");
        string PlacementID = "rewardedVideo";
        Debug.Log("rewardedvideo");
        ShowOptions SO = new ShowOptions();
        SO.resultCallback = AdCallbackhanler;
        // When no ad is ready, a notice appears and Notavail hides it again after one second.
        if (Advertisement.IsReady(PlacementID))
        {
            Advertisement.Show(PlacementID, SO);
        }
        else
        {
            VideoNotAvalible.SetActive(true);
            RewardVideoPOpup.SetActive(false);
            StartCoroutine(Notavail());
            FirebaseAnalytics.LogEvent("RewardVideo", "Failed", "ShowReward");
        }
    }
    IEnumerator Notavail()
    {
        yield return new WaitForSeconds(1f);
        VideoNotAvalible.SetActive(false);
    }

    void AdCallbackhanler(ShowResult result)
    {
        switch (result)
        {
            // Only a completed view rewards; skipped and failed results are just logged.
            case ShowResult.Finished:
                FindObjectOfType<LevelChecker>().RewardComplete();
                Debug.Log("Ad Finished. Rewarding player...");
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("Ad failed");
                break;
        }
    }
    public void RestorePurchase()
    {
    }
    public void UnlockedAllLevels() // for buying coins services. use inside button or custom coulding events only
    {
        FirebaseAnalytics.LogEvent("Purchase: Unlock all levels Clicked");
        // Passing this makes the purchase result come back through the IinAppPurchaseEvents
        // methods here, such as PurchaseSuccessful.
        AndroidInAppPurchases.PurchaseItem(UnlockedAllLevelsId, this);
    }
    public void RemoveAdsPermanent()
    {
        FirebaseAnalytics.LogEvent("Purchase: Remove ads Clicked");
        AndroidInAppPurchases.PurchaseItem(RemoveAdds_ID, this);
    }
    public void BothUnlock()
    {
        FirebaseAnalytics.LogEvent("Purchase: Do Both Clicked");
        AndroidInAppPurchases.PurchaseItem(Both, this);
    }
    public void BuyCoins10000()
    {
        // Requests the same id as the default UnlockedAllLevelsId, so a success lands in the
        // unlock-all branch unless that field was changed.
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);
    }
    public void BuyCoins3000DUMMY()
    {
        Debug.Log("han");
        Debug.Log("bhai");
        AndroidInAppPurchases.PurchaseItem("android.test.purchased", this);
    }
    public void RestoreSuccessful()
    {     // gets called on sucessfull restore
        print("Restore_Succesf");
    }
    public void transactionSuccessfulEvent(string restoreID)
    {     // gets called when transaction is sucessful
        print("Transaction_Succesf");
    }
}
