// The host's part: Unity would load these scenes from the editor's files. It builds the scenes
// "Menu" and "Game" from the project's real components, wired as the editor wires them (each public
// field, and each button to its handler), and the blank placeholder prefabs.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using com.syderex.utils;
using BrireLin;

/// <summary>
/// Builds each scene in code. Obj collects the top objects in sceneRoots while a builder wires
/// them, and Activate turns them on at the builder's end, so all component fields are set before
/// the objects are activated.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Built once in Register and given to every shop that Menu builds, so each menu load uses the
    /// same prefab asset.
    /// </summary>
    static GameObject shopItemPrefab;
    /// <summary>
    /// Holds only the roots of the scene being built: Obj adds to it, and Activate empties it.
    /// </summary>
    static readonly List<GameObject> sceneRoots = new List<GameObject>();

    /// <summary>Registers the scene builders and the placeholder prefabs with the engine.</summary>
    public static void Register()
    {
        // Engine.LoadScene destroys the roots that are not kept, then calls the builder stored
        // here under the scene's name.
        Engine.scenes["Menu"] = Menu;
        Engine.scenes["Game"] = Game;
        // Made before any scene loads, because Menu reads shopItemPrefab. AddAsset takes it out of
        // the roots, so Engine.Objects never lists it.
        shopItemPrefab = ShopItemPrefab();
        // Each row of the FoodPrefabsConfig CSV adds one food prefab, keyed by its objName column;
        // Game loads it from the same path.
        foreach (Dictionary<string, object> food in KMCSVReader.Read("FoodPrefabsConfig"))
        {
            Engine.AddAsset("_Prefabs/FoodObjs/" + food["objName"], FoodPrefab(food["objName"].ToString()));
        }
    }

    /// <summary>
    /// The menu scene: a kept object with the sound controller, the hook and the food background,
    /// and the menu UI. Of its three windows, only the main one starts open.
    /// </summary>
    static void Menu()
    {
        GameObject keep = Obj("KMDontDestroy");
        keep.AddComponent<KMDontDestroy>();
        keep.AddComponent<UmengManager>();
        AddSoundController();

        Rigidbody2D hook = Obj("Hook").AddComponent<Rigidbody2D>();
        GameObject background = Obj("Background");
        MenuFoodCreator foodCreator = background.AddComponent<MenuFoodCreator>();
        foodCreator.hookObjToFood = hook;
        foodCreator.bgSpriteRenderer = background.AddComponent<SpriteRenderer>();
        background.AddComponent<MultiResolution>();

        GameObject ui = Obj("MenuUI");
        MenuUIController menu = ui.AddComponent<MenuUIController>();
        menu.menuUIParentObj = ui.transform;
        Image title = Add<Image>("Title", ui);
        title.sprite = new Sprite { name = "Title_EN" };
        title.gameObject.AddComponent<LanguageImage>().imageCN = new Sprite { name = "Title_CN" };

        // The shop and settings windows are built hidden and opened later by their buttons.
        GameObject main = Window("01_MenuMain", ui, true);
        main.AddComponent<KMButtonQuit>();
        Btn("Play", main, menu.BtnPlay);
        Btn("Leaderboard", main, menu.BtnShowGameCenterLeaderboard);
        Btn("Shop", main, menu.BtnShowShopNormal);
        Btn("Coins", main, menu.BtnShowShopIAPItems);
        Btn("More Games", main, menu.BtnMoreGames).gameObject.AddComponent<KMShowHideInPlatform>();

        GameObject shopWindow = Window("02_MenuShop", ui, false);
        UIWindowShop shop = shopWindow.AddComponent<UIWindowShop>();
        shop.txtTotalCoins = Add<Text>("TotalCoins", shopWindow);
        shop.btnAddCoin = Add<Button>("AddCoin", shopWindow);
        // The SliceFX tab starts on, matching the only content panel that starts visible (i == 0
        // below).
        shop.tglTabSliceFX = Tab("Tab SliceFX", shopWindow, true);
        shop.tglTabHook = Tab("Tab Chain", shopWindow, false);
        shop.tglTabPlate = Tab("Tab Plate", shopWindow, false);
        shop.tglTabCoin = Tab("Tab Coin", shopWindow, false);
        shop.uiShopItemPrefab = shopItemPrefab;
        string[] tabs = { "SliceFX", "Chain", "Plate", "Coin" };
        // There are four content panels but three grids: at i = 3 (Coin) the check i < 3 fails, so
        // the coin panel gets no Grid and holds the purchase buttons instead.
        shop.tabContents = new GameObject[tabs.Length];
        shop.tabContentsParent = new GameObject[tabs.Length - 1];
        for (int i = 0; i < tabs.Length; i++)
        {
            shop.tabContents[i] = Obj("Content " + tabs[i], shopWindow, i == 0);
            if (i < shop.tabContentsParent.Length) shop.tabContentsParent[i] = Obj("Grid", shop.tabContents[i]);
        }
        // Index 3 is the Coin panel, the one without a Grid.
        GameObject coinTab = shop.tabContents[3];
        shop.btnIAPFewCoins = Add<Button>("Few Coins", coinTab);
        shop.btnIAPSomeCoins = Add<Button>("Some Coins", coinTab);
        shop.btnIAPMoreCoins = Add<Button>("More Coins", coinTab);
        shop.btnIAPLotsOfCoins = Add<Button>("Lots Of Coins", coinTab);
        shop.btnIAPRemoveADs = Add<Button>("Remove Ads", coinTab);
        shop.BtnIAPRestore = Add<Button>("Restore", coinTab);
        Btn("Close", shopWindow, shop.CloseDialog).gameObject.AddComponent<KMButtonBack>();

        GameObject settingsWindow = Window("03_MenuSettings", ui, false);
        UIWindowSettings settings = settingsWindow.AddComponent<UIWindowSettings>();
        settings.sldSoundFX = Add<Slider>("Sound FX", settingsWindow);
        settings.sldBgMusic = Add<Slider>("Music", settingsWindow);
        // A second Close in this scene. Look and Find number the active objects that share a name,
        // so with both windows open this one is "Close 2", and with only settings open it is plain
        // "Close".
        Btn("Close", settingsWindow, settings.CloseDialog).gameObject.AddComponent<KMButtonBack>();
        Btn("More Games", settingsWindow, settings.BtnMoreGamesClick);
        Btn("Rate Us", settingsWindow, settings.BtnRateUsClick);
        Btn("Share", settingsWindow, settings.BtnShareClick);
        // This is added last because the lambda needs settingsWindow. It opens the window directly
        // with SetActive, not through a handler.
        Btn("Settings", main, () => settingsWindow.SetActive(true));
        // The roots come on in the order Obj made them.
        Activate();
    }

    static void Game()
    {
        Obj("GameController").AddComponent<GameController>();
        AddSoundController();
        Obj("Hook").AddComponent<ObjSetupHook>();
        Obj("Plate").AddComponent<PlateFoodDropSound>();
        // The game play, not in these files, would hang the menu's food on the hook.
        string foodName = GlobalManager.foodNameFromMenu ?? ConfigManager.GetFoodPrefabNameByHardness(1);
        // Engine.Copy makes the copy active itself, before this scene's Activate. The rename drops
        // the "(Clone)" suffix, so Look prints the plain name and Find matches it.
        Object.Instantiate(Resources.Load("_Prefabs/FoodObjs/" + foodName), Vector3.zero, Quaternion.identity).name = foodName;

        GameObject ui = Obj("GameUI");
        GameUIController gameUI = ui.AddComponent<GameUIController>();
        // Both result dialogs start hidden.
        GameObject succeed = Window("DialogSucceed", ui, false);
        UIDialogSucceed succeedDialog = succeed.AddComponent<UIDialogSucceed>();
        succeedDialog.objSuccGood = Obj("Good", succeed);
        succeedDialog.objSuccGreat = Obj("Great", succeed);
        succeedDialog.objSuccExcellect = Obj("Excellent", succeed);

        GameObject statistics = Window("DialogStatistics", ui, false);
        UIDialogStatistics statisticsDialog = statistics.AddComponent<UIDialogStatistics>();
        statisticsDialog.txtLevel = Add<Text>("Level", statistics);
        statisticsDialog.txtLevelBest = Add<Text>("Best Level", statistics);
        statisticsDialog.txtScore = Add<Text>("Score", statistics);
        statisticsDialog.txtScoreBest = Add<Text>("Best Score", statistics);
        Btn("Share", statistics, statisticsDialog.BtnShareClick);
        Btn("Home", statistics, statisticsDialog.BtnHomeClick);
        Btn("Rate Us", statistics, statisticsDialog.BtnRateUsClick);
        Btn("Leaderboard", statistics, statisticsDialog.BtnGameCenterClick);
        Btn("Retry", statistics, statisticsDialog.BtnRefreshClick);

        GameObject failed = Window("DialogFailedWithVideoAD", ui, false);
        UIDialogFailedWithVideoAD failedDialog = failed.AddComponent<UIDialogFailedWithVideoAD>();
        Btn("Watch Video", failed, failedDialog.BtnWatchVideoClick);
        Btn("Close", failed, failedDialog.BtnCloseClick);
        // GotVideoADBonousDone switches between these two, hiding the failed dialog and showing
        // the statistics.
        gameUI.dialogFailedWithVideoAD = failed;
        gameUI.dialogStatistics = statistics;
        Activate();
    }

    /// <summary>Effects on its own AudioSource, music on a child's.</summary>
    static void AddSoundController()
    {
        // Both builders call this, so each scene makes its own SoundController object.
        GameObject go = Obj("SoundController");
        AudioSource soundFX = go.AddComponent<AudioSource>();
        SoundController sound = go.AddComponent<SoundController>();
        sound.soundFXSource = soundFX;
        sound.bgAudioSource = Add<AudioSource>("BgMusic", go);
    }

    /// <summary>
    /// Built with new GameObject instead of Obj, so it is never collected in sceneRoots. It is
    /// registered as the asset _Prefabs/UI/Item.
    /// </summary>
    static GameObject ShopItemPrefab()
    {
        GameObject cell = new GameObject("Item");
        cell.AddComponent<Button>();
        UIShopItem item = cell.AddComponent<UIShopItem>();
        item.icon = Add<Image>("Icon", cell);
        item.txtPrice = Add<Text>("Price", cell);
        item.imgSelected = Add<Image>("Selected", cell);
        // Look prints "locked" from Lock and "selected" from Selected. It leaves out the Price
        // text, because that text's parent holds the UIShopItem.
        item.lockObj = Obj("Lock", cell);
        return Engine.AddAsset("_Prefabs/UI/Item", cell);
    }

    static GameObject FoodPrefab(string name)
    {
        // The FoodObj tag is what Look uses to list an object under "food:". The hinge's anchor
        // sits 0.3 above the centre in local units.
        GameObject food = new GameObject(name) { tag = GlobalManager.TAG_FoodObj };
        food.AddComponent<Rigidbody2D>();
        food.AddComponent<HingeJoint2D>().anchor = new Vector2(0f, 0.3f);
        return food;
    }

    /// <summary>A scene's top objects stay inactive until the whole scene is wired: Unity too sets the
    /// fields before Awake.</summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Roots start inactive and are listed. Children take their active flag at once but stay
        // off in the hierarchy until their root comes on.
        if (parent == null)
        {
            go.SetActive(false);
            sceneRoots.Add(go);
        }
        else
        {
            go.transform.SetParent(parent.transform, false);
            go.SetActive(active);
        }
        return go;
    }

    static void Activate()
    {
        foreach (GameObject go in sceneRoots) go.SetActive(true);
        // Cleared so that the next builder starts with an empty list.
        sceneRoots.Clear();
    }

    /// <summary>
    /// Each component gets its own named child, so Find and Look see it under that name.
    /// </summary>
    static T Add<T>(string name, GameObject parent) where T : Component { return Obj(name, parent).AddComponent<T>(); }

    /// <summary>
    /// The CanvasGroup marks the object as a window: Look prints a "[name]" header for each object
    /// that holds one.
    /// </summary>
    static GameObject Window(string name, GameObject parent, bool active)
    {
        GameObject window = Obj(name, parent, active);
        window.AddComponent<CanvasGroup>();
        return window;
    }

    /// <summary>
    /// The listener is added at runtime. Engine.Copy gives copies fresh events without such
    /// listeners, so these handlers stay on the objects built here.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// isOn is set while the tab's root is still inactive, so the state is in place before
    /// activation.
    /// </summary>
    static Toggle Tab(string name, GameObject parent, bool isOn)
    {
        Toggle tab = Add<Toggle>(name, parent);
        tab.isOn = isOn;
        return tab;
    }
}
