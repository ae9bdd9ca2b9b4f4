/*
 * Success rating for a level; UIDialogSucceed shows one banner for each non-None value.
 */
using UnityEngine;

public enum EMarginType
{
	None,
	Good,
	Great,
	Excellent
}
