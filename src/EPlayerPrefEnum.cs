/*
 * Keys for saved player settings; the settings window saves both volumes under these.
 */
using UnityEngine;

public enum EPlayerPrefEnum
{
	BEST_SCORE,
    BEST_LEVEL_NUM,
    TOTAL_COINS,
    SOUND_VOLUME,
    BGMUSIC_VOLUME,
    ALL_SHOP_ITEMS,
    SEL_ITEM_SLICEFX,
    SEL_ITEM_CHAIN,
    SEL_ITEM_PLATE
}
