/*
 * Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): not the SDK, only the members this
 * project calls. A placement is ready once Initialize has run and AdFill.HasFill is set; Show plays
 * a ready ad to the end (Finished) and reports Failed when none is ready.
 */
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
        static bool initialized;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads initialized: " + gameId);
        }

        public static bool IsReady()
        {
            return IsReady("video");
        }

        public static bool IsReady(string placementId)
        {
            return initialized && AdFill.HasFill;
        }

        public static void Show(string placementId)
        {
            Show(placementId, new ShowOptions());
        }

        public static void Show(string placementId, ShowOptions options)
        {
            bool ready = IsReady(placementId);
            if (ready)
            {
                Debug.Log("Unity Ads shows " + placementId);
            }
            if (options.resultCallback != null)
            {
                options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
            }
        }
    }
}
