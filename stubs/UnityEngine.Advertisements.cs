// Stand-in for Unity Ads (namespace UnityEngine.Advertisements). It plays no video: a shown ad is
// logged and reports Finished at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Whether an ad is ready; a test may clear it to play a device that has none to show.
        public static bool ready = true;

        public static bool IsReady(string placementId) => ready;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Unity Ads: " + placementId + " shown");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}
