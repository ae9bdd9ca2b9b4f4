/*
 * Keeps scores, coins, volumes and shop state in static fields and stores each one as JSON in
 * PlayerPrefs, keyed by the name of its enum member. LoadAllConfig is the entry point. On a first
 * run it builds defaults through InitAllData, which also saves them. Otherwise it reads each
 * stored value, falling back to a default for any missing key. It then reloads the food list from
 * CSV and sets isReady. The hardness helpers roll a random hardness from level-dependent weights
 * and pick a food of that hardness. Shop sprites and prefabs come from Resources on first request
 * and are cached.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.syderex.utils;
using System.Linq;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;

/// <summary>
/// Price and unlock flag of one shop item; the constructor always starts it locked.
/// </summary>
public class ShopItemData {
	public EShopItemCategory itemCategory;
	public EShopItem itemKey;
	public int itemPrice;
	public bool isUnlocked;
	public ShopItemData(EShopItemCategory i_cat, EShopItem i_key, int i_price) {
		itemCategory = i_cat;
		itemKey = i_key;
		itemPrice = i_price;
		isUnlocked = false;
	}
}

public class LevelData {
	public int bigLevelNum;
	public int smallLevelNum;
	public int starCount;
	public bool isUnlocked;
	public LevelData(int big_num, int small_num, int star_count, bool is_unlocked = false) {
		bigLevelNum = big_num;
		smallLevelNum = small_num;
		starCount = star_count;
		isUnlocked = is_unlocked;
	}
}

/// <summary>
/// One shop category's items, keyed by the same EShopItem that each ShopItemData also stores.
/// </summary>
public class ShopItemCategory {
	public Dictionary<EShopItem, ShopItemData> shopItems = new Dictionary<EShopItem, ShopItemData>();
}


public class ConfigManager {

	/// <summary>
	/// Name and hardness of one food prefab, built from one CSV row in LoadFoodPrefabsConfig.
	/// </summary>
	public class FoodObjConfig {
		public string name;
		public int hardness;
		public FoodObjConfig(string n, int h) {
			name = n;
			hardness = h;
		}
	}
	public static int bestScore = 0;
	public static int bestLevelNum = 1;
	public static int totalCoins = 0;
	public static float soundVolume = 0;
	public static float bgMusicVolume = 0;
	/// <summary>
	/// Set to true only at the end of LoadAllConfig, after the food config has been read.
	/// </summary>
	public static bool isReady = false;

	//商店数据
	public static Dictionary<EShopItemCategory, ShopItemCategory> allShopItems;
	/// <summary>
	/// Current selection in each category; new and fallback values are the 00 item of that
	/// category.
	/// </summary>
	public static EShopItem selItemSliceFX;
	public static EShopItem selItemChain;
	public static EShopItem selItemPlate;

	/// <summary>
	/// Lazy caches filled by LoadShopItemUI and LoadShopItemPrefab; a failed load is stored as null
	/// and returned from then on.
	/// </summary>
	public static Dictionary<EShopItem, Sprite> allShopItemUISprites = new Dictionary<EShopItem, Sprite>();
	public static Dictionary<EShopItem, GameObject> allShopItemPrefabs = new Dictionary<EShopItem, GameObject>();

	//Food物体列表和配置信息
	public static Dictionary<string, FoodObjConfig> allPrefabsConfig;

	public static void LoadAllConfig() {
		// The best-score key marks a previous save, because SaveAllConfig always writes it.
		if (!HasKey(EPlayerPrefEnum.BEST_SCORE)) {
			Debug.Log("Config Manger InitAllData()");
			InitAllData();
		}
		else {
			Debug.Log("Config Manger LoadAllConfig.....");
			allShopItems = GetConfigVar<Dictionary<EShopItemCategory,ShopItemCategory>>(EPlayerPrefEnum.ALL_SHOP_ITEMS, new Dictionary<EShopItemCategory,ShopItemCategory>());
			selItemSliceFX = GetConfigVar<EShopItem>(EPlayerPrefEnum.SEL_ITEM_SLICEFX, EShopItem.SliceFX00);
			selItemChain = GetConfigVar<EShopItem>(EPlayerPrefEnum.SEL_ITEM_CHAIN, EShopItem.Chain00);
			selItemPlate = GetConfigVar<EShopItem>(EPlayerPrefEnum.SEL_ITEM_PLATE, EShopItem.Plate00);
			bestScore = GetConfigVar<int>(EPlayerPrefEnum.BEST_SCORE, 0);
			bestLevelNum = GetConfigVar<int>(EPlayerPrefEnum.BEST_LEVEL_NUM, 1);
			totalCoins = GetConfigVar<int>(EPlayerPrefEnum.TOTAL_COINS, 0);
			// The fallback here is 1.0 even though the field starts at 0, so a missing key gives
			// full volume.
			soundVolume = GetConfigVar<float>(EPlayerPrefEnum.SOUND_VOLUME, 1.0f);
			bgMusicVolume = GetConfigVar<float>(EPlayerPrefEnum.BGMUSIC_VOLUME, 1.0f);

			Debug.Log(".....bgMusicVolume: " + bgMusicVolume);
		}

		// Runs in both branches and replaces allPrefabsConfig with a fresh dictionary on every
		// call.
		LoadFoodPrefabsConfig();
		isReady = true;
	}

	public static void SaveAllConfig() {
		SaveAndSerialize(EPlayerPrefEnum.ALL_SHOP_ITEMS, allShopItems);
		SaveAndSerialize(EPlayerPrefEnum.SEL_ITEM_SLICEFX, selItemSliceFX);
		SaveAndSerialize(EPlayerPrefEnum.SEL_ITEM_CHAIN, selItemChain);
		SaveAndSerialize(EPlayerPrefEnum.SEL_ITEM_PLATE, selItemPlate);
		SaveAndSerialize(EPlayerPrefEnum.BEST_SCORE, bestScore);
		SaveAndSerialize(EPlayerPrefEnum.BEST_LEVEL_NUM, bestLevelNum);
		SaveAndSerialize(EPlayerPrefEnum.TOTAL_COINS, totalCoins);
		SaveAndSerialize(EPlayerPrefEnum.SOUND_VOLUME, soundVolume);
		SaveAndSerialize(EPlayerPrefEnum.BGMUSIC_VOLUME, bgMusicVolume);
	}


	/// <summary>
	/// Returns defVal only when the key is absent; a key that is present is always deserialized as
	/// stored.
	/// </summary>
	static T GetConfigVar<T>(EPlayerPrefEnum prefEnum, T defVal = default(T)) {
		T outVar;
		if (ConfigManager.HasKey(prefEnum) ) {
			outVar = ConfigManager.LoadAndDeserialize<T>(prefEnum);
		}
		else {
			outVar = defVal;
		}
		return outVar;
	}

	/// <summary>
	/// The key is the enum member name, the same string that HasKey and LoadAndDeserialize use.
	/// </summary>
	public static void SaveAndSerialize(EPlayerPrefEnum pref, object value) {
		setString(pref.ToString(), JsonConvert.SerializeObject(value));			
	}

	/// <summary>
	/// Callers go through GetConfigVar, which checks HasKey before reaching this read.
	/// </summary>
	public static T LoadAndDeserialize<T>(EPlayerPrefEnum pref) {
		string saveString = getString(pref.ToString());

		return JsonConvert.DeserializeObject<T>(saveString);
	}

	private static string  getString(string key)
	{
		return PlayerPrefs.GetString(key);
	}
	private static void setString(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}
	internal static bool HasKey(EPlayerPrefEnum key) {
		return PlayerPrefs.HasKey(key.ToString());
	}

	/// <summary>
	/// Resets both volumes, builds the three catalogs with their prices, unlocks and selects each
	/// 00 item, then saves. bestScore, bestLevelNum and totalCoins are not assigned here, so they
	/// keep their current static values, which are 0, 1 and 0 on a fresh start.
	/// </summary>
	public static void InitAllData() {
		soundVolume = 1.0f;
		bgMusicVolume = 1.0f;

		allShopItems = new Dictionary<EShopItemCategory,ShopItemCategory>();

		ShopItemCategory sliceFXCategory = new ShopItemCategory();
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX00, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX00, 0));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX01, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX01, 50));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX02, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX02, 50));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX03, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX03, 100));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX04, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX04, 100));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX05, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX05, 200));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX06, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX06, 200));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX07, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX07, 200));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX08, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX08, 300));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX09, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX09, 300));
		sliceFXCategory.shopItems.Add(EShopItem.SliceFX10, new ShopItemData(EShopItemCategory.SliceFX, EShopItem.SliceFX10, 300));
		// Only the free 00 item of each category starts unlocked.
		sliceFXCategory.shopItems[EShopItem.SliceFX00].isUnlocked = true;

		ShopItemCategory chainsCategory = new ShopItemCategory();
		chainsCategory.shopItems.Add(EShopItem.Chain00, new ShopItemData(EShopItemCategory.Chain, EShopItem.Chain00, 0));
		chainsCategory.shopItems.Add(EShopItem.Chain01, new ShopItemData(EShopItemCategory.Chain, EShopItem.Chain01, 200));
		chainsCategory.shopItems.Add(EShopItem.Chain02, new ShopItemData(EShopItemCategory.Chain, EShopItem.Chain02, 200));
		chainsCategory.shopItems.Add(EShopItem.Chain03, new ShopItemData(EShopItemCategory.Chain, EShopItem.Chain03, 200));
		chainsCategory.shopItems.Add(EShopItem.Chain04, new ShopItemData(EShopItemCategory.Chain, EShopItem.Chain04, 200));
		chainsCategory.shopItems.Add(EShopItem.Chain05, new ShopItemData(EShopItemCategory.Chain, EShopItem.Chain05, 200));
		chainsCategory.shopItems[EShopItem.Chain00].isUnlocked = true;

		ShopItemCategory platesCategory = new ShopItemCategory();
		platesCategory.shopItems.Add(EShopItem.Plate00, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate00, 0));
		platesCategory.shopItems.Add(EShopItem.Plate01, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate01, 100));
		platesCategory.shopItems.Add(EShopItem.Plate02, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate02, 100));
		platesCategory.shopItems.Add(EShopItem.Plate03, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate03, 100));
		platesCategory.shopItems.Add(EShopItem.Plate04, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate04, 200));
		platesCategory.shopItems.Add(EShopItem.Plate05, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate05, 200));
		platesCategory.shopItems.Add(EShopItem.Plate06, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate06, 200));
		platesCategory.shopItems.Add(EShopItem.Plate07, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate07, 200));
		platesCategory.shopItems.Add(EShopItem.Plate08, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate08, 300));
		platesCategory.shopItems.Add(EShopItem.Plate09, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate09, 300));
		platesCategory.shopItems.Add(EShopItem.Plate10, new ShopItemData(EShopItemCategory.Plate, EShopItem.Plate10, 300));
		platesCategory.shopItems[EShopItem.Plate00].isUnlocked = true;

		// LoadShopItemPrefab indexes all three categories directly, so all three entries must
		// exist.
		allShopItems.Add(EShopItemCategory.SliceFX, sliceFXCategory);
		allShopItems.Add(EShopItemCategory.Chain, chainsCategory);
		allShopItems.Add(EShopItemCategory.Plate, platesCategory);

		selItemSliceFX = EShopItem.SliceFX00;
		selItemChain = EShopItem.Chain00;
		selItemPlate = EShopItem.Plate00;

		// Saving writes BEST_SCORE, so the next LoadAllConfig takes the load branch.
		ConfigManager.SaveAllConfig();

	}

	/// <summary>
	/// Chooses a row of weights for hardness 1 to 5 by level band, then rolls one hardness. For
	/// example, level 12 uses 20,15,20,25,10. A level below 1 keeps the starting row, 50,30,20,0,0.
	/// </summary>
	public static int GetHardnessLevel (int level_num) {
		int[] rateLevelAry = new int[]{ 50, 30, 20, 0, 0};
		if(level_num >= 1 && level_num <= 5) {
			rateLevelAry = new int[]{ 40, 30, 20, 10, 0};
		}
		else if(level_num >= 6 && level_num <= 10) {
			rateLevelAry = new int[]{ 30, 20, 20, 20, 0};
		}
		else if(level_num >= 11 && level_num <= 15) {
			rateLevelAry = new int[]{ 20, 15, 20, 25, 10};
		}
		else if(level_num >= 16 && level_num <= 20) {
			rateLevelAry = new int[]{ 10, 10, 20, 30, 30};
		}
		else if(level_num >= 21 && level_num <= 26) {
			rateLevelAry = new int[]{ 0, 5, 20, 35, 40};
		}
		else if(level_num >26 ) {
			rateLevelAry = new int[]{ 0, 0, 10, 40, 50};
		}
		return CalHardnessLevelByRate(rateLevelAry);
	}
	/// <summary>
	/// Adds the weights in order and returns the first index whose running total exceeds the roll.
	/// For example, weights 40,30,20,10 give totals 40,70,90,100, so a roll of 55 gives hardness 2.
	/// </summary>
	private static int CalHardnessLevelByRate(int[] rate_arr) {
		// Stays 1 when the roll is not below any running total.
		int hardness = 1;
		int total_rate = 0;
		// The integer overload excludes the maximum, so the roll is 0 to 99.
		int randVal = UnityEngine.Random.Range (0, 100);
		for(int i=0; i<rate_arr.Length; i++) {
			total_rate += rate_arr[i];

			// Uses < so a roll equal to a running total goes to the next bucket; a roll of 40 gives
			// hardness 2.
			if(randVal < total_rate) {
				hardness = i+1;
				break;
			}
		}
		return hardness;
	}

	/// <summary>
	/// Maps hardness 1 to 5 onto 30, 25, 20, 15 and 10. For example, hardness 3 reads index 2 and
	/// gives 20. Any value outside 1 to 5 gives 30, the same as hardness 1.
	/// </summary>
	public static int GetMarginBase(int hardness_level) {
		int[] hardnessMarginArr = new int[]{30, 25, 20, 15, 10};
		int margin_base = 0;
		if(hardness_level < 1 || hardness_level > hardnessMarginArr.Length){
			margin_base = 30;
		}
		else {
			margin_base = hardnessMarginArr[hardness_level-1];
		}
		return margin_base;
	}

	static void LoadFoodPrefabsConfig() {
		// Each row must have objName and hardness columns; Convert.ToInt32 throws if hardness is
		// not numeric.
		var allGoObj = KMCSVReader.Read("FoodPrefabsConfig");
		allPrefabsConfig = new Dictionary<string, FoodObjConfig>();
		for(int i=0; i<allGoObj.Count; i++) {
			string objName = allGoObj[i]["objName"].ToString();
			int hardness = Convert.ToInt32(allGoObj[i]["hardness"]);
			var objConfig = new FoodObjConfig(objName, hardness);
			// The name is the key, so a repeated objName makes Add throw.
			allPrefabsConfig.Add(objName, objConfig);
		}
	}
	/// <summary>
	/// Picks uniformly among the foods with hardness h and needs LoadAllConfig to have filled
	/// allPrefabsConfig. If no food matches, Range(0, 0) returns 0 and ElementAt(0) throws.
	/// </summary>
	public static string GetFoodPrefabNameByHardness(int h) {
		var lst = allPrefabsConfig.Where(c => c.Value.hardness == h);
		int rand = UnityEngine.Random.Range(0, lst.Count());
		FoodObjConfig objConfig = lst.ElementAt(rand).Value;
		return objConfig.name;
	}

	public static Sprite LoadShopItemUI(ShopItemData item_data) {
		if(allShopItemUISprites.ContainsKey(item_data.itemKey)) {
			return allShopItemUISprites[item_data.itemKey];
        }
        else {
			// The sprite path is built from the enum member name, so each item needs an asset
			// named after it.
			string resPath = string.Format("_Images/UIShopItems/Item_{0}",item_data.itemKey.ToString());
			Sprite sprite = Resources.Load(resPath, typeof(Sprite)) as Sprite;
			allShopItemUISprites.Add(item_data.itemKey, sprite);
			return allShopItemUISprites[item_data.itemKey];
		}
	}
	/// <summary>
	/// Finds the folder by checking the catalogs in the order SliceFX, Chain, Plate. The first
	/// catalog that holds the key decides the folder, and the prefab is cached under that key.
	/// </summary>
	public static GameObject LoadShopItemPrefab(EShopItem item_key) {
		if(allShopItemPrefabs.ContainsKey(item_key)) {
			return allShopItemPrefabs[item_key];
        }
        else {
			string resPath = string.Empty;
			if(allShopItems[EShopItemCategory.SliceFX].shopItems.ContainsKey(item_key)) {
				resPath =string.Format("_Prefabs/SliceFX/{0}",item_key.ToString());
			}
			else if(allShopItems[EShopItemCategory.Chain].shopItems.ContainsKey(item_key)) {
				resPath =string.Format("_Prefabs/Chains/{0}",item_key.ToString());
			}
			else if(allShopItems[EShopItemCategory.Plate].shopItems.ContainsKey(item_key)) {
				resPath =string.Format("_Prefabs/Plates/{0}",item_key.ToString());
			}

			Debug.Log("Loading item prefab: " + resPath);
			GameObject prefabGo = Resources.Load(resPath, typeof(GameObject)) as GameObject;
			allShopItemPrefabs.Add(item_key, prefabGo);
			return allShopItemPrefabs[item_key];
		}
	}

}
