// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: no video is shown; Show
// answers at once with Finished, unless a test set another result.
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
        static bool initialized;
        /// <summary>What Show answers; only a test sets another.</summary>
        public static ShowResult resultForTest = ShowResult.Finished;

        public static bool isSupported { get { return Application.isMobilePlatform; } }
        public static bool allowPrecache { get; set; }
        public static void Initialize(string appId)
        {
            initialized = true;
            Debug.Log("Unity Ads: initialized " + appId);
        }
        public static bool IsReady() { return initialized; }
        public static void Show(string zoneId, ShowOptions options)
        {
            Debug.Log("Unity Ads: video " + zoneId + " shown, " + resultForTest);
            options.resultCallback?.Invoke(resultForTest);
        }
    }
}
