/*
 * Checks the config rules for random hardness, the margin base, food choice by hardness and the
 * loading of shop icons and prefabs. NextRoll fixes the next random roll, so each case can sit on
 * either side of a threshold.
 */
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Theory]
    [InlineData(1, 39, 1)]
    [InlineData(1, 40, 2)]
    [InlineData(0, 50, 2)]
    [InlineData(27, 9, 3)]
    [InlineData(27, 10, 4)]
    public void HardnessIsTheFirstWhoseRunningTotalExceedsTheRoll(int level, int roll, int hardness)
    {
        NextRoll(roll);
        Assert.Equal(hardness, ConfigManager.GetHardnessLevel(level));
    }

    [Fact]
    public void MarginBaseFallsByHardnessAndIs30OutOfRange()
    {
        Assert.Equal(20, ConfigManager.GetMarginBase(3));
        // Hardness 6 lies outside the table, so the base falls back to 30.
        Assert.Equal(30, ConfigManager.GetMarginBase(6));
    }

    [Fact]
    public void FoodByHardnessAlwaysHasThatHardness()
    {
        for (int hardness = 1; hardness <= 5; hardness++)
        {
            // Ten draws for each hardness exercise the random pick, and each must name a prefab of
            // that hardness.
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal(hardness, ConfigManager.allPrefabsConfig[ConfigManager.GetFoodPrefabNameByHardness(hardness)].hardness);
            }
        }
    }

    [Fact]
    public void ShopIconAndPrefabLoadFromTheirCategoryFolderOnce()
    {
        ShopItemData item = new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX03, 100);
        Sprite icon = ConfigManager.LoadShopItemUI(item);
        Assert.Equal("Item_SliceFX03", icon.name);
        // The second load returns the same sprite object, so icons are cached.
        Assert.Same(icon, ConfigManager.LoadShopItemUI(item));

        ConfigManager.LoadShopItemPrefab(EShopItem.Plate04);
        ConfigManager.LoadShopItemPrefab(EShopItem.Plate04);
        ConfigManager.LoadShopItemPrefab(EShopItem.Chain01);
        // Loading Plate04 twice logs one load, and each category maps to its own folder.
        Assert.Single(log, "Loading item prefab: _Prefabs/Plates/Plate04");
        Assert.Contains("Loading item prefab: _Prefabs/Chains/Chain01", log);
    }
}
