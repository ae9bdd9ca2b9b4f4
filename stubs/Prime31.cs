// Stand-in for the Prime31 Chartboost and AdMob plug-ins (ad networks): each call logs what the
// network would do or show on the phone. Caching the more-apps page succeeds at once and says so
// through didCacheMoreAppsEvent.
using System;
using UnityEngine;

namespace Prime31
{
    public enum AdMobBanner { SmartBanner }
    public enum AdMobLocation { BottomCenter }

    public static class AdMob
    {
        public static void setTestDevices(string[] testDevices) { Debug.Log("AdMob: test devices " + string.Join(",", testDevices)); }
        /// <summary>
        /// The iOS ad unit id is ignored here; the real plug-in uses the id for the platform it
        /// runs on.
        /// </summary>
        public static void createBanner(string iosAdUnitId, string androidAdUnitId, AdMobBanner type, AdMobLocation location)
        {
            Debug.Log("AdMob: " + type + " banner " + androidAdUnitId + " shown at " + location);
        }
        public static void destroyBanner() { Debug.Log("AdMob: banner removed"); }
        public static void requestInterstitial(string iosAdUnitId, string androidAdUnitId) { Debug.Log("AdMob: interstitial " + androidAdUnitId + " requested"); }
        public static void showInterstitial() { Debug.Log("AdMob: interstitial shown"); }
    }

    public static class Chartboost
    {
        public static event Action<string> didCacheMoreAppsEvent;

        public static void init(string androidAppId, string androidAppSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInFirstSession)
        {
            Debug.Log("Chartboost: init " + androidAppId);
        }
        public static void cacheMoreApps(string location)
        {
            Debug.Log("Chartboost: more apps cached at " + location);
            didCacheMoreAppsEvent?.Invoke(location);
        }
        public static void showMoreApps(string location) { Debug.Log("Chartboost: more apps shown at " + location); }
        public static void cacheInterstitial(string location) { Debug.Log("Chartboost: interstitial cached at " + location); }
        public static void showInterstitial(string location) { Debug.Log("Chartboost: interstitial shown at " + location); }
    }
}
