/*
 * Shop window with three item tabs (slice effects, chain, plate) and a coin tab for in-app
 * purchases. Start wires the tab toggles and IAP buttons, builds the item cells from
 * ConfigManager.allShopItems and shows the coin total. UIShopItem cells call back through the
 * static Instance. Buying goes from a coin check to a confirmation dialog, then deducts the coins,
 * unlocks the item and selects it. Selecting saves all config and rebuilds that category's cells
 * so the lock and selected marks update.
 */
using UnityEngine;
using UnityEngine.UI;
using com.syderex.utils;

public class UIWindowShop : MonoBehaviour {

    public Toggle tglTabSliceFX;
    public Toggle tglTabHook;
    public Toggle tglTabPlate;
    public Toggle tglTabCoin;

    public Button btnAddCoin;
    public Text txtTotalCoins;

    public GameObject uiShopItemPrefab;

    /// <summary>
    /// Indexed by tab: 0 slice effects, 1 chain, 2 plate, 3 coins; ShowTabContent toggles these.
    /// </summary>
    public GameObject[] tabContents;
    /// <summary>
    /// Parents for the generated cells, with indexes 0 to 2 following the same category order as
    /// tabContents.
    /// </summary>
    public GameObject[] tabContentsParent;

    /// <summary>
    /// Set once GenerateShopItems has built all three item tabs.
    /// </summary>
    public bool isGeneratedItems = false;

    private static UIWindowShop instance;
    /// <summary>
    /// Lazily finds the scene's UIWindowShop on first access and caches it; if none exists it logs
    /// an error and returns null.
    /// </summary>
    public static UIWindowShop Instance
    {
        get {
            if (instance == null)
            {
                instance = (UIWindowShop)FindObjectOfType(typeof(UIWindowShop));
            }

            if (!instance)
            {
                Debug.LogError("UIWindowShop could not find himself!");
            }

            return instance;
        }
    }


    public Button btnIAPFewCoins;
    public Button btnIAPSomeCoins;
    public Button btnIAPMoreCoins;
    public Button btnIAPLotsOfCoins;
    public Button btnIAPRemoveADs;
    public Button BtnIAPRestore;

    private void Start()
    {
        // The bool is ignored, so each tab's content is shown whenever its toggle changes,
        // including when it turns off.
        tglTabSliceFX.onValueChanged.AddListener((bool a) => { ShowTabContent(0); });
        tglTabHook.onValueChanged.AddListener((bool a) => { ShowTabContent(1); });
        tglTabPlate.onValueChanged.AddListener((bool a) => { ShowTabContent(2); });
        tglTabCoin.onValueChanged.AddListener((bool a) => { ShowTabContent(3); });

        // The add-coin button jumps straight to the coin tab.
        btnAddCoin.onClick.AddListener(() => { ShowShopIAPItems(); });

        btnIAPFewCoins.onClick.AddListener(BtnBuyIAPFewCoins);
        btnIAPSomeCoins.onClick.AddListener(BtnBuyIAPSomeCoins);
        btnIAPMoreCoins.onClick.AddListener(BtnBuyIAPMoreCoins);
        btnIAPLotsOfCoins.onClick.AddListener(BtnBuyIAPLotsOfCoins);
        btnIAPRemoveADs.onClick.AddListener(BtnBuyRemoveADs);
        BtnIAPRestore.onClick.AddListener(BtnRestore);


        // Cells are built once here; later changes rebuild only the affected category via
        // RefreshTabContent.
        GenerateShopItems();
        UpdateTotalCoins();
    }

    public void ShowShopNormal()
    {
        // Shows the first tab without a click sound; setting isOn also fires the toggle's listener
        // if it was off.
        ShowTabContent(0, false);
        tglTabSliceFX.isOn = true;
    }

    public void ShowShopIAPItems()
    {
        ShowTabContent(3, true);
        tglTabCoin.isOn = true;
    }

    /// <summary>
    /// Polls the coin total every 3 seconds of game time so purchases made elsewhere show up; for
    /// example, with the last refresh at 5.0 s, a frame at 7.5 s returns early and one at 8.1 s
    /// refreshes.
    /// </summary>
    float lastUpdateTime = 0f;
    void Update()
    {
        if (Time.time - lastUpdateTime < 3.0f)
            return;

        lastUpdateTime = Time.time;

        UpdateTotalCoins();
    }

    public void UpdateTotalCoins()
    {
        txtTotalCoins.text = ConfigManager.totalCoins.ToString();
    }

    /// <summary>
    /// Each IAP button passes its product ID to IAPController; the result is handled there, not in
    /// this window.
    /// </summary>
    public void BtnBuyIAPFewCoins()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        IAPController.Instance.DoBuyIAP("iap.syderex.cutthefood.fewcoins");
    }

    public void BtnBuyIAPSomeCoins()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        IAPController.Instance.DoBuyIAP("iap.syderex.cutthefood.somecoins");
    }

    public void BtnBuyIAPMoreCoins()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        IAPController.Instance.DoBuyIAP("iap.syderex.cutthefood.manycoins");
    }

    public void BtnBuyIAPLotsOfCoins()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        IAPController.Instance.DoBuyIAP("iap.syderex.cutthefood.lotsofcoins");
    }

    public void BtnBuyRemoveADs()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        DoBuyRemovedADs();
    }

    /// <summary>
    /// Starts the remove-ads purchase only if ads are not already removed; otherwise it shows an OK
    /// dialog saying it is done.
    /// </summary>
    public void DoBuyRemovedADs()
    {
        if (!KMADManager.Instance.IsADRemoved())
        {
            IAPController.Instance.DoBuyIAP("iap.syderex.cutthefood.removeads");
        }
        else
        {
            KM3rdSDKManager.Instance.PopUpDialog(EKMDialogType.OK, KMGlobalString.MSG_IAPRemoveADsDone, null);
        }
    }

    public void BtnRestore()
    {
        IAPController.Instance.DoRestoreIAP();
    }



    /// <summary>
    /// With 80 coins and a price of 100 the not-enough dialog appears; with 150 the OKCancel dialog
    /// is given a callback that performs the purchase.
    /// </summary>
    public void BuyShopItem(ShopItemData item_data)
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        if (ConfigManager.totalCoins < item_data.itemPrice)
        {
            KM3rdSDKManager.Instance.PopUpDialog(EKMDialogType.OK, KMGlobalString.MSG_NotEnoughCoins, null);
        }
        else
        {
            KM3rdSDKManager.Instance.PopUpDialog(EKMDialogType.OKCancel, KMGlobalString.MSG_AreYouSureToBuyThisItem, 
                () => {
                    DoBuyShopItem(item_data);
                } );
        }
    }

    /// <summary>
    /// Deducts the price, marks the item unlocked and writes it back into the catalog under its
    /// category and key. The SaveAllConfig call in DoSelectShopItem then runs after both changes.
    /// </summary>
    public void DoBuyShopItem(ShopItemData item_data)
    {
        SoundController.Instance.PlaySound(ESoundFX.GetItem);
        ConfigManager.totalCoins -= item_data.itemPrice;
        item_data.isUnlocked = true;
        ConfigManager.allShopItems[item_data.itemCategory].shopItems[item_data.itemKey] = item_data;

        DoSelectShopItem(item_data);
    }

    public void SelectShopItem(ShopItemData item_data)
    {
        DoSelectShopItem(item_data);
    }

    /// <summary>
    /// The category selects which stored selection changes; any other category changes nothing but
    /// still saves and refreshes.
    /// </summary>
    private void DoSelectShopItem(ShopItemData item_data)
    {
        switch (item_data.itemCategory)
        {
            case EShopItemCategory.SliceFX:
                ConfigManager.selItemSliceFX = item_data.itemKey;
                break;
            case EShopItemCategory.Chain:
                ConfigManager.selItemChain = item_data.itemKey;
                break;
            case EShopItemCategory.Plate:
                ConfigManager.selItemPlate = item_data.itemKey;
                break;
        }
        ConfigManager.SaveAllConfig();
        RefreshTabContent(item_data.itemCategory);
    }


    /// <summary>
    /// Only the three item categories are built; the coin tab at index 3 has no generated cells.
    /// </summary>
    private void GenerateShopItems()
    {
        RefreshTabContent(EShopItemCategory.SliceFX);
        RefreshTabContent(EShopItemCategory.Chain);
        RefreshTabContent(EShopItemCategory.Plate);

        isGeneratedItems = true;
    }



    /// <summary>
    /// An index past the end of tabContents is ignored silently; otherwise every content is hidden
    /// and then only the requested one is shown.
    /// </summary>
    private void ShowTabContent(int idx, bool is_play_sound = true)
    {
        if (idx >= tabContents.Length)
            return;

        if (is_play_sound)
        {
            SoundController.Instance.PlaySound(ESoundFX.Click);
        }

        foreach (GameObject go in tabContents)
        {
            go.SetActive(false);
        }

        tabContents[idx].SetActive(true);
    }


    /// <summary>
    /// Clears and rebuilds one category's cells from the catalog, one UIShopItem per entry, each
    /// initialised at once with its data.
    /// </summary>
    private void RefreshTabContent(EShopItemCategory cat_type)
    {
        switch(cat_type)
        {
            case EShopItemCategory.SliceFX:
                RemoveAllChildren(tabContentsParent[0].transform);
                foreach (var pair in ConfigManager.allShopItems[EShopItemCategory.SliceFX].shopItems)
                {
                    GameObject goItem = KMTools.AddChild(tabContentsParent[0], uiShopItemPrefab);

                    goItem.GetComponent<UIShopItem>().Init(pair.Value);
                }
                break;
            case EShopItemCategory.Chain:
                RemoveAllChildren(tabContentsParent[1].transform);
                foreach (var pair in ConfigManager.allShopItems[EShopItemCategory.Chain].shopItems)
                {
                    GameObject goItem = KMTools.AddChild(tabContentsParent[1], uiShopItemPrefab);

                    goItem.GetComponent<UIShopItem>().Init(pair.Value);
                }
                break;
            case EShopItemCategory.Plate:
                RemoveAllChildren(tabContentsParent[2].transform);
                foreach (var pair in ConfigManager.allShopItems[EShopItemCategory.Plate].shopItems)
                {
                    GameObject goItem = KMTools.AddChild(tabContentsParent[2], uiShopItemPrefab);

                    goItem.GetComponent<UIShopItem>().Init(pair.Value);
                }
                break;
        }
    }

    /// <summary>
    /// Destroy is deferred until the frame ends, so iterating the children while destroying them
    /// works, and old and new cells briefly share the parent.
    /// </summary>
    private void RemoveAllChildren(Transform parent)
    {
        foreach (Transform child in parent)
        {
            Debug.Log("Destroying....... " + child.name);
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Only deactivates the window; the built cells and the cached Instance remain for the next
    /// opening.
    /// </summary>
    public void CloseDialog()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        gameObject.SetActive(false);
    }

}
