// Stand-in for the ConsoliAds SDK: it shows no ad and logs what it would show.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => Debug.Log("ConsoliAds: interstitial " + sceneIndex);
    public void ShowBanner(int sceneIndex) => Debug.Log("ConsoliAds: banner " + sceneIndex);
    public void HideBanner() => Debug.Log("ConsoliAds: banner hidden");
}
