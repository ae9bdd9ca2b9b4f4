/*
 * Runs ads for the free version of the game on mobile. Start loads ad weights into KMADFactory,
 * from a server or from PlayerPrefs if stored within about a week, and initializes Unity Ads,
 * Chartboost and AdMob. InitAD asks the factory for a network and keeps it for ShowAD, so InitAD
 * must run first. Banners created by ShowADBanner are recorded and hidden together by Update after
 * TIME_FOR_AD_BANNER seconds. A PlayerPrefs flag under REMOVE_PREFS_KEY turns off interstitials
 * and banners once set.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

using Prime31;
using UnityEngine.Advertisements;

public class KMADManager : MonoBehaviour 
{
    /// <summary>
    /// Holds an int where 1 means ads are removed; reads default to 0, so a missing key means ads
    /// are shown.
    /// </summary>
    public const string REMOVE_PREFS_KEY = "isRemoveAd";

    public const string CHARTBOOST_APP_ID = "YOUR_CHARTBOOST_APP_ID";
    public const string CHARTBOOST_APP_SIGN = "YOUR_CHARTBOOST_APP_SIGNATURE";

    public const string CHARTBOOST_APP_ID_Android = "YOUR_CHARTBOOST_APP_ID_ANDROID";
    public const string CHARTBOOST_APP_SIGN_Android = "YOUR_CHARTBOOST_APP_SIGNATURE_ANDROID";

    public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_ID";
    public const string ADMOB_FULLSCREEN_ID = "YOUR_ADMOB_FULLSCREEN_ID";

    public const string ADMOB_BANNER_ID_Android = "YOUR_ADMOB_BANNER_ID_ANDROID";
    public const string ADMOB_FULLSCREEN_ID_Android = "YOUR_ADMOB_FULLSCREEN_ID_ANDROID";

    public const string ADMOB_TEST_DEVICE_ID = "YOUR_ADMOB_TEST_DEVICE_ID";

    public KMADNetworkType curADType = KMADNetworkType.AdMobFullScreen;
    public KMADBannerType curADBannerType = KMADBannerType.AdMobBanner;

    /// <summary>
    /// Filled lazily by the Instance getter.
    /// </summary>
    private static KMADManager instance;

    public int curADIndex = 0, curADBannerIndex = 0;
    public bool isCurADLoaded = false;
    /// <summary>
    /// Seconds after the first shown banner before Update hides every recorded banner.
    /// </summary>
    public float TIME_FOR_AD_BANNER = 15f;
    public float adBannerTimeCount = 0;
    public bool hasDisplayedADBanner = false;

    public bool hasCachedMoreApps = false, hasCachedVideos = false;

    const string URL_BASE = "http://adrate.gameapi.example/";
    const string URL_ADRATE = "GetADRate.php?";

    const string TABLE_NAME = "ad_rate"; 
    const string SECRET_KEY = "YOUR_SECRET_KEY";

    public static string UNITY_AD_ID = "YOUR_UNITY_ADS_GAME_ID";

    public static string[] iAD_LANGUAGES = new string[] { "English", "French", "German", "Italian", "Spanish", "Japanese" };

    const string KEY_ADRATE = "KM_ADRATE";
    const string KEY_LAST_UPDATE_RATE_AT = "LAST_UPDATE_RATE_AT";

    /// <summary>
    /// Banner types created since the last HideAllADBanners, so that method knows which ones to
    /// destroy.
    /// </summary>
    public List<KMADBannerType> showedADBanners = new List<KMADBannerType>();
 
    /// <summary>
    /// Set only by InitAD; ShowAD calls it directly, so it needs InitAD to have passed the same
    /// checks first.
    /// </summary>
    private IKMADNetwork mCurAD;
    private bool mIsInit = false;

    /// <summary>
    /// Searches the scene on first access and caches the result; with no KMADManager present it
    /// logs an error and returns null.
    /// </summary>
    public static KMADManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (KMADManager)FindObjectOfType(typeof(KMADManager));
            }

            if (!instance)
                Debug.LogError("KMADManager could not find himself!");

            return instance;
        }
    }

    /// <summary>
    /// Paid versions skip both the remote rate fetch and SDK setup.
    /// </summary>
    void Start()
    {
        if (!KMGlobalVar.isFreeVersion)
            return;
        StartCoroutine(GetRemoteADRate());
        Init();
    }

    public void Init()
    {
        // Guards against setting up the SDKs twice when Init is called again after Start.
        if (mIsInit)
            return;

        Debug.Log("============================== KMADManger Init =============================");
        if (KMGlobalVar.isMobile)
        {
            if (Advertisement.isSupported)
            {
                Advertisement.allowPrecache = true;
                Advertisement.Initialize(UNITY_AD_ID);
            }
            else
            {
                Debug.Log("Platform not supported UnityAD.");
            }

            //Init ChartBoost   
            Prime31.Chartboost.init(CHARTBOOST_APP_ID_Android, CHARTBOOST_APP_SIGN_Android, CHARTBOOST_APP_ID, CHARTBOOST_APP_SIGN, true);
            Debug.Log("============================== Init Chartboost and AdMob =============================");

            //Init AdMob
            AdMob.setTestDevices(new string[]{ADMOB_TEST_DEVICE_ID});

            Chartboost.cacheMoreApps("None");
        }

        mIsInit = true;
    }

    /// <summary>
    /// Tracks whether a rate request is pending so overlapping GetRemoteADRate calls do not send a
    /// second request.
    /// </summary>
    private enum EKMNetworkStates
    {
        None = 0,
        Requesting = 1,
        Sending  =  2
    }


    private EKMNetworkStates mCurNetworkStates = EKMNetworkStates.None;
    #region Remote AD Rate


    //获取服务器传送过来的广告优先级
    IEnumerator GetRemoteADRate()
    {
        // TimeSpan.Days counts whole days, so a rate stored 7 days and 23 hours ago is still
        // reused without contacting the server.
        if (PlayerPrefs.HasKey(KEY_ADRATE))
        {
            DateTime cur_time = DateTime.Now;
            TimeSpan ts = cur_time - (Convert.ToDateTime(PlayerPrefs.GetString(KEY_LAST_UPDATE_RATE_AT)));
            //大于一周更新
            if (ts.Days <= 7)
            {
                string rate = PlayerPrefs.GetString(KEY_ADRATE);
                KMADFactory.SetupADRate(rate);
                Debug.Log("Yield Break......");
                yield break;
            }
        }

        // A second call during a pending request returns here; the state is reset only after the
        // response arrives.
        if (mCurNetworkStates == EKMNetworkStates.Requesting)
            yield break;

        mCurNetworkStates = EKMNetworkStates.Requesting;

        WWWForm form = new WWWForm();

        //The table we are going to read from.
        form.AddField("table", TABLE_NAME);

        form.AddField("platform", KMGlobalVar.platform);
        form.AddField("app_id", KMGlobalVar.appID);
        //The hash, which must match with server.
        form.AddField("hash", GetHash(TABLE_NAME));

        //The Post-query
        WWW result = new WWW(URL_BASE + URL_ADRATE, form);

        //Wait for server
        yield return result;
        string ad_rate = string.Empty;
        //Get the result from server
        if (result.text.Length > 0)
        {
            ad_rate = result.text;

            Debug.Log("Result: " + result.text);

            KMADFactory.SetupADRate(ad_rate);

            PlayerPrefs.SetString(KEY_ADRATE, ad_rate);
            PlayerPrefs.SetString(KEY_LAST_UPDATE_RATE_AT, DateTime.Now.ToString());
        }
        else
        {
            Debug.Log("No AD Rate Result.");
        }

        mCurNetworkStates = EKMNetworkStates.None;
    }


    /// <summary>
    /// For Test ADRate!
    /// </summary>
    private void TestADRate()
    {
        // Repeats the factory's weighted draw 20 times to log the chosen types, then creates and
        // shows an ad each round through CreateNewAD, which makes its own separate draw, so the
        // logged type and the created ad can differ.
        for (int i = 0; i < 20; i++)
        {
            int randomNumber = UnityEngine.Random.Range(0, 100);
            int totalSection = 0;

            KMADNetworkType type = KMADNetworkType.None;
            //Find Current ADType
            for (int j = 0; j < KMADFactory.adRates.Count; j++)
            {
                totalSection += KMADFactory.adRates[j];
                if (randomNumber < totalSection && j < KMADFactory.usedAdTypes.Count)
                {
                    type = KMADFactory.usedAdTypes[j];
                    break;
                }
            }

            if (type == KMADNetworkType.None)
            {
                type = KMADNetworkType.AdMobFullScreen;
            }

            Debug.Log(i + ": (" + randomNumber + ") Cur AD Type is: ----- " + type.ToString());

            IKMADNetwork newAD = KMADFactory.CreateNewAD();
            newAD.InitAD();
            newAD.ShowAD();
        }
    }

    /// <summary>
    /// Returns the MD5 of the ASCII bytes of the string followed by SECRET_KEY, giving 32 lowercase
    /// hex characters for the 16-byte digest.
    /// </summary>
    private string GetHash(string usedString)
    {
        MD5 md5 = MD5.Create();//实例化一个md5对像
        // 加密传入的字符串
        byte[] bt = Encoding.ASCII.GetBytes(usedString + SECRET_KEY);
        byte[] retVal = md5.ComputeHash(bt);
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < retVal.Length; i++)
        {
            //不足两位前面补零 
            sb.Append(retVal[i].ToString("x2"));
        }

        return sb.ToString();
    }
    #endregion

    /// <summary>
    /// Gated like ShowAD; after picking and loading a new network it also destroys every banner
    /// recorded in showedADBanners.
    /// </summary>
    public void InitAD()
    {
        if (!KMGlobalVar.isFreeVersion)
            return;

        if (PlayerPrefs.GetInt(REMOVE_PREFS_KEY, 0) == 1)
            return;

        if (!KMGlobalVar.isMobile)
            return;
        mCurAD = KMADFactory.CreateNewAD();
        mCurAD.InitAD();

        Debug.Log("---- Hide all banners");
        KMADManager.Instance.HideAllADBanners();
    }

    public void ShowAD()
    {
        if (!KMGlobalVar.isFreeVersion)
            return;

        if (PlayerPrefs.GetInt(REMOVE_PREFS_KEY, 0) == 1)
            return;

        if (!KMGlobalVar.isMobile)
            return;
        mCurAD.ShowAD();
    }

    /// <summary>
    /// Persists the flag; InitAD, ShowAD and ShowADBanner check it on each call, but banners
    /// already on screen stay until hidden.
    /// </summary>
    public void RemoveAD()
    {
        PlayerPrefs.SetInt(REMOVE_PREFS_KEY, 1);
    }

    public bool IsADRemoved()
    {
        if (PlayerPrefs.GetInt(REMOVE_PREFS_KEY, 0) == 1)
            return true;
        return false;
    }

    public void ShowADBanner()
    {
        if (!KMGlobalVar.isFreeVersion)
            return;

        // GetInt without a default returns 0 for a missing key, so this behaves like the other
        // checks.
        if (PlayerPrefs.GetInt(REMOVE_PREFS_KEY) == 1)
            return;

        // Only the AdMob banner is created; any other value is still recorded below.
        switch (curADBannerType)
        {
            case KMADBannerType.AdMobBanner:
                AdMob.createBanner(ADMOB_BANNER_ID, ADMOB_BANNER_ID_Android, AdMobBanner.SmartBanner, AdMobLocation.BottomCenter);
                Debug.Log("------ Admob.CreateSmartbanner");
                break;
        }

        // Recorded so HideAllADBanners, whether called directly or from Update, can destroy it.
        showedADBanners.Add(curADBannerType);

        hasDisplayedADBanner = true;
        ChangeNextBannerType();
    }

    public void HideAllADBanners()
    {
        foreach(var adType in showedADBanners)
        {
            HideADBanner(adType);
        }

        // Cleared after the loop because changing a list while a foreach walks it throws.
        showedADBanners.Clear();
    }

    public void HideADBanner(KMADBannerType bannerType)
    {
        switch (bannerType)
        {
            case KMADBannerType.AdMobBanner:
                AdMob.destroyBanner();
                Debug.Log("------Hide Admob.Hide Banner");
                break;
        }
    }

    public void ChangeNextBannerType()
    {
        curADBannerType = KMADBannerType.AdMobBanner;
    }

    /// <summary>
    /// The timer starts at the first banner and is not reset by later ones, so a banner shown 10
    /// seconds after another is hidden about 5 seconds later.
    /// </summary>
    public void Update()
    {
        if (hasDisplayedADBanner)
        {
            adBannerTimeCount += Time.deltaTime;
            if (adBannerTimeCount >= TIME_FOR_AD_BANNER)
            {
                HideAllADBanners();
                adBannerTimeCount = 0;
                hasDisplayedADBanner = false;
            }
        }
    }

    public void SwitchToBanner()
    {
        curADType = KMADNetworkType.AdMobBanner;
    }

    public bool isUnityADReady()
    {
        if (Advertisement.IsReady())
            return true;

        return false;
    }

    /// <summary>
    /// When no ad is ready nothing is shown and no result callback follows.
    /// </summary>
    public void ShowUnityAD()
    {
        if (Advertisement.IsReady())
        {
            Debug.Log("Show Unity AD.  --- Show.");
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowVideoResult;
            Advertisement.Show("video", options);

            lastDisplayedVideoAt = Time.time;
        }
    }

    /// <summary>
    /// Starts at -120 so Time.time minus it already equals the 120-second interval at launch.
    /// </summary>
    public float lastDisplayedVideoAt = -60 * 2;
    public float videoDisplayInterval = 60 * 2;

    /// <summary>
    /// Only a finished video grants the bonus; skipped and failed results both call
    /// GotVideoADBonousDone without it.
    /// </summary>
    void HandleShowVideoResult(ShowResult result)
    {
        Debug.Log("========================= Video Show Finished!!!!!!!!!!!!!!");
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Video completed. User rewarded  credits.");
                GameUIController.Instance.ShowVideoADBonous();
                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                GameUIController.Instance.GotVideoADBonousDone();
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                GameUIController.Instance.GotVideoADBonousDone();
                break;
        }
    }

    /// <summary>
    /// Uses Chartboost's More Apps page when hasCachedMoreApps is set, otherwise opens the games
    /// URL in the browser.
    /// </summary>
    public void ShowMoreGames()
    {
        Debug.Log("Show More Games..");
        if (hasCachedMoreApps)
        {
            Chartboost.showMoreApps("None");
        }
        else
        {
            Application.OpenURL(KMGlobalVar.more108kmGamesUrl);
        }
    }
}
