/*
 * Three kinds of shop item, named like EShopItem's prefixes.
 */
using UnityEngine;

public enum EShopItemCategory
{
	SliceFX,
	Chain,
	Plate
}
