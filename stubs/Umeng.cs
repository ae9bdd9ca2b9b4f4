// Stand-in for the Umeng analytics SDK (Umeng.Analytics), an analytics service: it logs each
// report that it would send.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static string AppKey { get { return "YOUR_UMENG_APP_KEY"; } }
        public static string ChannelId { get { return "Default"; } }

        public static void onResume(string appKey, string channelId) { Debug.Log("Umeng: onResume " + appKey + " " + channelId); }
        public static void onPause() { Debug.Log("Umeng: onPause"); }
        public static void onKillProcess() { Debug.Log("Umeng: onKillProcess"); }
    }
}
