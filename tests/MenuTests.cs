/*
 * Checks the menu scene and start-up. It confirms that each manager exists once, that the main
 * window shows and that music plays at the stored volume, and that settings and shop items persist
 * across restarts. It also covers the menu food on the hook, the buttons, the keys, screen
 * scaling, the platform switch, the localized title and the analytics pause reports. Tests drive
 * the game with player commands and Restart, then read windows through KMUIWindow.allWindows,
 * objects through Engine.Objects and outcomes through the log. The test that changes the UI
 * culture restores it in a finally block.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartMakesTheManagersOnceShowsTheMainWindowAndPlaysTheStoredMusicVolume()
    {
        // The music volume is saved before Restart so that start-up reads it; with 0.8 stored, the
        // test expects the music source at 0.2.
        ConfigManager.SaveAndSerialize(EPlayerPrefEnum.BGMUSIC_VOLUME, 0.8f);
        Restart();
        // Loading Menu again after start-up must not add a second ad or analytics manager, which
        // the single-object checks below confirm.
        SceneManager.LoadScene("Menu");
        player.Do("wait 0.5");

        Assert.Single(Engine.Objects(), go => go.GetComponent<KMADManager>() != null);
        Assert.Single(Engine.Objects(), go => go.GetComponent<UmengManager>() != null);
        Assert.True(KMUIWindow.allWindows["01_MenuMain"].activeSelf);
        Assert.False(KMUIWindow.allWindows["02_MenuShop"].activeSelf);
        AudioSource music = Find<AudioSource>("BgMusic");
        Assert.True(music.isPlaying);
        Assert.Equal("bgm_menu_game", music.clip.name);
        Assert.Equal(0.2f, music.volume, 3);
    }

    [Fact]
    public void FirstStartSavesTheDefaultsAndALaterStartLoadsWhatChanged()
    {
        // On the first start every item whose key ends in 00 is unlocked and every other item is
        // locked, and the 00 item of each of the three categories is selected.
        Assert.True(PlayerPrefs.HasKey("ALL_SHOP_ITEMS"));
        foreach (ShopItemCategory category in ConfigManager.allShopItems.Values)
        {
            foreach (ShopItemData item in category.shopItems.Values) Assert.Equal(item.itemKey.ToString().EndsWith("00"), item.isUnlocked);
        }
        Assert.Equal(new[] { EShopItem.SliceFX00, EShopItem.Chain00, EShopItem.Plate00 },
            new[] { ConfigManager.selItemSliceFX, ConfigManager.selItemChain, ConfigManager.selItemPlate });
        Assert.Equal(1f, ConfigManager.soundVolume);

        // Changing values in memory and calling SaveAllConfig before Restart shows that a start
        // with saved data loads those values rather than the defaults.
        ConfigManager.totalCoins = 120;
        ConfigManager.soundVolume = 0.3f;
        ConfigManager.allShopItems[EShopItemCategory.Plate].shopItems[EShopItem.Plate02].isUnlocked = true;
        ConfigManager.selItemPlate = EShopItem.Plate02;
        ConfigManager.SaveAllConfig();
        Restart();

        Assert.Equal(120, ConfigManager.totalCoins);
        Assert.Equal(0.3f, ConfigManager.soundVolume);
        Assert.True(ConfigManager.allShopItems[EShopItemCategory.Plate].shopItems[EShopItem.Plate02].isUnlocked);
        Assert.Equal(EShopItem.Plate02, ConfigManager.selItemPlate);
    }

    [Fact]
    public void MenuHangsAFoodOfTheFirstLevelOnTheHookAndPushesIt()
    {
        GameObject food = GameObject.FindGameObjectWithTag(GlobalManager.TAG_FoodObj);
        HingeJoint2D hinge = food.GetComponent<HingeJoint2D>();

        // The hanging food is a clone of the menu food prefab, with hardness 1 to 4. It is hinged
        // to the hook at height 0.9.
        Assert.Equal(GlobalManager.foodNameFromMenu + "(Clone)", food.name);
        Assert.InRange(ConfigManager.allPrefabsConfig[GlobalManager.foodNameFromMenu].hardness, 1, 4);
        Assert.Same(Find<Rigidbody2D>("Hook"), hinge.connectedBody);
        Assert.True(hinge.enabled);
        Assert.Equal(0.9f, food.transform.position.y, 3);
        // The hook gets a push of (40, 10) at start, which the log records in its formatted form.
        Assert.Contains("Hook AddRelativeForce (40.0, 10.0)", log);
    }

    [Fact]
    public void MenuButtonsShowTheLeaderboardAndMoreGamesAndPlayAndHomeChangeTheScene()
    {
        player.Do("click Leaderboard");
        Assert.Contains("Social: leaderboard shown", log);

        // More Games shows the cached more-apps page when there is one. Once hasCachedMoreApps is
        // false, the same button opens the games URL instead.
        player.Do("click More Games");
        Assert.Contains("Chartboost: more apps shown at None", log);
        KMADManager.Instance.hasCachedMoreApps = false;
        player.Do("click More Games");
        Assert.Contains("OpenURL " + KMGlobalVar.more108kmGamesUrl, log);

        // Play removes the menu UI and gives the game controller the hook body.
        player.Do("click Play");
        Assert.Null(Engine.Objects().FirstOrDefault(go => go.name == "MenuUI"));
        Assert.Same(Find<Rigidbody2D>("Hook"), GameController.Instance.hookObjToFood);

        // Setting the coins before going Home checks that the menu coin tab shows the current
        // total. The manager count checks that going back to the menu does not duplicate it.
        ConfigManager.totalCoins = 70;
        player.Do("show DialogStatistics");
        player.Do("click Home");
        player.Do("click Coins");
        Assert.Equal("70", Find<Text>("TotalCoins").text);
        Assert.Single(Engine.Objects(), go => go.GetComponent<KMADManager>() != null);
    }

    [Fact]
    public void QuitKeyQuitsAndTheBackKeyClosesTheShopAndTheSettings()
    {
        // Escape on the main menu stops the engine and reports the kill to analytics; inside the
        // shop or the settings it closes that window instead.
        player.Do("key Escape");
        Assert.False(Engine.running);
        Assert.Contains("Umeng: onKillProcess", log);

        player.Do("click Shop");
        player.Do("key Escape");
        Assert.False(KMUIWindow.allWindows["02_MenuShop"].activeSelf);
        player.Do("click Settings");
        player.Do("key Escape");
        Assert.False(KMUIWindow.allWindows["03_MenuSettings"].activeSelf);
    }

    [Fact]
    public void BackgroundScalesByTheScreenWidthAgainstTheBaseShape()
    {
        // With a 768-wide screen, the background scales to 1.2. An object with isExpand false gets
        // the inverse, 1/1.2, on its y axis.
        Screen.width = 768;
        Restart();
        GameObject shrunk = new GameObject("Shrunk");
        shrunk.AddComponent<MultiResolution>().isExpand = false;
        // The short wait lets the new components run their start-up before the checks.
        player.Do("wait 0.1");

        Assert.Equal(1.2f, Obj("Background").transform.localScale.x, 3);
        Assert.Equal(1f / 1.2f, shrunk.transform.localScale.y, 3);
    }

    [Fact]
    public void PlatformSwitchShowsOrHidesItsObject()
    {
        // On the starting platform, where the Android flag applies, an object hidden there is
        // deactivated while More Games stays on. After switching to iPhone, the iOS flag hides the
        // object added afterwards.
        GameObject hidden = new GameObject("Hidden");
        hidden.AddComponent<KMShowHideInPlatform>().isShowInAndroid = false;
        player.Do("wait 0.1");

        Assert.True(Obj("More Games").activeSelf);
        Assert.False(hidden.activeSelf);

        Application.platform = RuntimePlatform.IPhonePlayer;
        GameObject hiddenIniOS = new GameObject("HiddenIniOS");
        hiddenIniOS.AddComponent<KMShowHideInPlatform>().isShowIniOS = false;
        player.Do("wait 0.1");
        Assert.False(hiddenIniOS.activeSelf);
    }

    [Fact]
    public void TitleShowsTheChineseImageOnlyOnAChinesePhone()
    {
        // The culture is saved and restored in finally, so a failing assert cannot leave zh-CN or
        // fr-FR in place for other tests.
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Restart();
            Assert.Equal("Title_CN", Find<Image>("Title").sprite.name);
            // fr-FR checks that a culture other than Chinese or English still gets the English
            // title.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Restart();
            Assert.Equal("Title_EN", Find<Image>("Title").sprite.name);
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void AnalyticsReportsResumeAtStartThenThePauseStateTheEngineSends()
    {
        // Start-up reports a resume. A resume while already running adds no pause, and a pause
        // logs onPause. After log.Clear, the next resume is the last analytics line.
        Assert.Contains("Umeng: onResume YOUR_UMENG_APP_KEY Default", log);
        player.Do("resume");
        Assert.DoesNotContain("Umeng: onPause", log);
        player.Do("pause");
        Assert.Equal("Umeng: onPause", log.Last(l => l.StartsWith("Umeng")));
        log.Clear();
        player.Do("resume");
        Assert.StartsWith("Umeng: onResume", log.Last(l => l.StartsWith("Umeng")));
    }
}
