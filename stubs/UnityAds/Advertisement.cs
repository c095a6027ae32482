// Stand-in for UnityEngine.Advertisements (Unity Ads): ready once initialized, and each shown ad reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get { return false; } } // an ad is over as soon as Show returns

        public static void Initialize(string appId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool IsReady(string zoneId = null)
        {
            return isInitialized;
        }

        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            if (options != null && options.resultCallback != null)
                options.resultCallback(ShowResult.Finished);
        }
    }
}
