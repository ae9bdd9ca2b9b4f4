/*
 * Kinds of popup dialog; the shop passes OK or OKCancel to PopUpDialog.
 */
using UnityEngine;

public enum EKMDialogType
{
	OK,
	OKCancel,
    Connecting,
}
