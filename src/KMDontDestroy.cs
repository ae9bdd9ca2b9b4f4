/*
 * Keeps one persistent root object across scene loads and creates the third-party SDK, ad,
 * ad-listener, IAP and Game Center managers as its children. The first instance to wake builds
 * them and survives loads; any later copy, such as one from reloading its scene, destroys itself
 * immediately.
 */
using UnityEngine;

using com.syderex.utils;
public class KMDontDestroy : MonoBehaviour
{
    public static KMDontDestroy instance;
	// Use this for initialization
	void Awake()
	{
        if (instance == null)
        {
            InitAllComponents();
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
	}

    private void InitAllComponents()
    {
        KM3rdSDKManager km3rdSDKMgr = KMTools.AddChild<KM3rdSDKManager>(gameObject, false);
        km3rdSDKMgr.name = "KM3rdSDKManager";

        KMADManager admanager = KMTools.AddChild<KMADManager>(gameObject, false);
        admanager.name = "KMADManager";

        KMADListener ad_listener = KMTools.AddChild<KMADListener>(gameObject, false);
        ad_listener.name = "KMADListener";

        IAPController iap_controller = KMTools.AddChild<IAPController>(gameObject, false);
        iap_controller.name = "IAPController";

        GameCenterController gc_controller = KMTools.AddChild<GameCenterController>(gameObject, false);
        gc_controller.name = "GameCenterController";
    }
}
