using UnityEngine;

/// <summary>
/// Saved selections hold these values as numbers, so the order must stay as it is.
/// </summary>
public enum EShopItem
{
	SliceFX00, SliceFX01, SliceFX02, SliceFX03, SliceFX04, SliceFX05,
	SliceFX06, SliceFX07, SliceFX08, SliceFX09, SliceFX10,
	Chain00, Chain01, Chain02, Chain03, Chain04, Chain05,
	Plate00, Plate01, Plate02, Plate03, Plate04, Plate05,
	Plate06, Plate07, Plate08, Plate09, Plate10
}
