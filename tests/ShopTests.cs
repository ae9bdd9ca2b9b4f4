/*
 * Checks the shop, in-app purchase and settings windows by clicking through them and reading the
 * cells, the native dialog message, PlayerPrefs and the log. Cells lists the shop item components
 * under one tab in child order, so index 0 is the first item; Item reads a slice-effect item from
 * the config. LastProduct takes the third space-separated word of the latest store purchase line.
 * Tests add that word to Store.paidForTest so that the next click of the same button is answered
 * as paid.
 */
using System.Collections.Generic;
using System.Linq;
using Billing;
using NativeUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static List<UIShopItem> Cells(int tab)
    {
        return UIWindowShop.Instance.tabContentsParent[tab].transform.Cast<Transform>().Select(cell => cell.GetComponent<UIShopItem>()).ToList();
    }

    static ShopItemData Item(EShopItem key) { return ConfigManager.allShopItems[EShopItemCategory.SliceFX].shopItems[key]; }

    /// <summary>The product that the shop asked the store for last.</summary>
    string LastProduct() { return log.Last(l => l.StartsWith("Store: purchase")).Split(' ')[2]; }

    [Fact]
    public void ShopOpensOnItsFirstTabWithACellPerItemOrOnTheCoinTabAndCloses()
    {
        player.Do("click Shop");
        UIWindowShop shop = UIWindowShop.Instance;
        List<UIShopItem> cells = Cells(0);

        Assert.True(shop.tabContents[0].activeSelf);
        // The first tab has 11 cells. The 00 item is selected and unlocked, and the next item
        // shows a lock and its price of 50.
        Assert.Equal(11, cells.Count);
        Assert.True(cells[0].imgSelected.gameObject.activeSelf);
        Assert.False(cells[0].lockObj.activeSelf);
        Assert.True(cells[1].lockObj.activeSelf);
        Assert.Equal("50", cells[1].txtPrice.text);
        Assert.Equal("Item_SliceFX01", cells[1].icon.sprite.name);
        Assert.Equal(EShopItem.Chain05, Cells(1).Last().itemData.itemKey);

        player.Do("click Close");
        Assert.False(shop.gameObject.activeSelf);
        // Coins opens the shop on tab 3 rather than tab 0.
        player.Do("click Coins");
        Assert.True(shop.tabContents[3].activeSelf);
        Assert.False(shop.tabContents[0].activeSelf);
    }

    [Fact]
    public void BuyingNeedsEnoughCoinsAndTheOkOfTheConfirmation()
    {
        player.Do("click Shop");
        // Item(Clone) 2 is the second cell, SliceFX01 at 50 coins; with no coins, the not-enough
        // message shows and nothing unlocks.
        player.Do("click Item(Clone) 2");
        Assert.Equal(KMGlobalString.MSG_NotEnoughCoins, NativeDialog.message);
        player.Do("ok");
        Assert.False(Item(EShopItem.SliceFX01).isUnlocked);

        ConfigManager.totalCoins = 60;
        player.Do("click Item(Clone) 2");
        Assert.Equal(KMGlobalString.MSG_AreYouSureToBuyThisItem, NativeDialog.message);
        // Cancelling the confirmation leaves the 60 coins and the lock.
        player.Do("cancel");
        Assert.Equal(60, ConfigManager.totalCoins);
        Assert.False(Item(EShopItem.SliceFX01).isUnlocked);

        player.Do("click Item(Clone) 2");
        // OK pays 50 of the 60 coins, leaving 10, then unlocks and selects the item and saves the
        // total.
        player.Do("ok");
        Assert.Equal(10, ConfigManager.totalCoins);
        Assert.True(Item(EShopItem.SliceFX01).isUnlocked);
        Assert.Equal(EShopItem.SliceFX01, ConfigManager.selItemSliceFX);
        Assert.Equal("10", PlayerPrefs.GetString("TOTAL_COINS"));
        Assert.True(Cells(0)[1].imgSelected.gameObject.activeSelf);
        Assert.False(Cells(0)[1].lockObj.activeSelf);
    }

    [Fact]
    public void SelectingAnOwnedItemMovesTheMarkAndSaves()
    {
        // An unlocked item is selected at once with no dialog, and its enum value is saved as a
        // string.
        Item(EShopItem.SliceFX02).isUnlocked = true;
        player.Do("click Shop");
        player.Do("click Item(Clone) 3");

        Assert.Null(NativeDialog.message);
        Assert.Equal(EShopItem.SliceFX02, ConfigManager.selItemSliceFX);
        Assert.Equal(((int)EShopItem.SliceFX02).ToString(), PlayerPrefs.GetString("SEL_ITEM_SLICEFX"));
        Assert.False(Cells(0)[0].imgSelected.gameObject.activeSelf);
        Assert.True(Cells(0)[2].imgSelected.gameObject.activeSelf);
    }

    [Fact]
    public void InAppPurchasesGiveOnlyWhatTheStoreAnswersPaid()
    {
        player.Do("click Coins");
        // With nothing bought, Restore shows its message. Each product fails on its first click;
        // the test then marks the last requested product as paid, and the next click credits 500
        // coins for Few Coins.
        player.Do("click Restore");
        Assert.Equal(KMGlobalString.MSG_IAPNothingToRestore, NativeDialog.message);
        player.Do("ok");

        player.Do("click Few Coins");
        Assert.Equal(KMGlobalString.MSG_IAPFailed, NativeDialog.message);
        Assert.Equal(0, ConfigManager.totalCoins);
        player.Do("ok");
        Store.paidForTest.Add(LastProduct());
        player.Do("click Few Coins");
        Assert.Equal(500, ConfigManager.totalCoins);
        Assert.Equal("500", PlayerPrefs.GetString("TOTAL_COINS"));

        player.Do("click Remove Ads");
        player.Do("ok");
        // An unpaid Remove Ads leaves ads on. Once paid, it removes them, clears the shown banner
        // and confirms.
        Assert.False(KMADManager.Instance.IsADRemoved());
        Store.paidForTest.Add(LastProduct());
        KMADManager.Instance.ShowADBanner();
        player.Do("click Remove Ads");
        Assert.True(KMADManager.Instance.IsADRemoved());
        Assert.Empty(KMADManager.Instance.showedADBanners);
        Assert.Equal(KMGlobalString.MSG_IAPRemoveADsDone, NativeDialog.message);
        player.Do("ok");

        // After removal, another click only repeats the done message, and the unchanged count of
        // purchase lines shows that no new store request was made.
        int purchases = log.Count(l => l.StartsWith("Store: purchase"));
        player.Do("click Remove Ads");
        Assert.Equal(KMGlobalString.MSG_IAPRemoveADsDone, NativeDialog.message);
        Assert.Equal(purchases, log.Count(l => l.StartsWith("Store: purchase")));
    }

    [Fact]
    public void SettingsSlidersApplyAndPersistTheVolumes()
    {
        player.Do("click Settings");
        // Sound FX starts at 1. The set commands apply to the sources at once and survive Restart,
        // with music at 0.8 giving a source volume of 0.2.
        Assert.Equal(1f, Find<Slider>("Sound FX").value);
        player.Do("set Sound FX 0.5");
        player.Do("set Music 0.8");

        Assert.Equal(0.5f, Find<AudioSource>("SoundController").volume);
        Assert.Equal(0.2f, Find<AudioSource>("BgMusic").volume, 3);
        Restart();
        Assert.Equal(0.5f, ConfigManager.soundVolume);
        Assert.Equal(0.8f, ConfigManager.bgMusicVolume);
    }

    [Fact]
    public void SettingsButtonsShowMoreGamesRateShareAndClose()
    {
        player.Do("click Settings");
        // More Games 2 is the settings copy of the menu button. Share closes the settings window
        // and logs the share text.
        player.Do("click More Games 2");
        Assert.Contains("Chartboost: more apps shown at None", log);
        player.Do("click Rate Us");
        Assert.Contains("OpenURL " + KMGlobalVar.rateURL, log);
        player.Do("click Share");
        Assert.False(KMUIWindow.allWindows["03_MenuSettings"].activeSelf);
        Assert.Contains("Phone share sheet: " + KMGlobalString.MSG_ShareText, log);

        player.Do("click Settings");
        player.Do("click Close");
        Assert.False(KMUIWindow.allWindows["03_MenuSettings"].activeSelf);
    }
}
