using UnityEngine;
using System;
using NativeUI;

/// <summary>
/// The phone's own dialogs and share sheet.
/// </summary>
public class KM3rdSDKManager : MonoBehaviour
{
	private Action mOnOK;

	private static KM3rdSDKManager instance;

	public static KM3rdSDKManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (KM3rdSDKManager)FindObjectOfType(typeof(KM3rdSDKManager));
			}

			if (!instance)
			{
				Debug.LogError("KM3rdSDKManager could not find himself!");
			}

			return instance;
		}
	}

	void OnEnable()
	{
		NativeDialog.answered += OnDialogAnswered;
	}

	void OnDisable()
	{
		NativeDialog.answered -= OnDialogAnswered;
	}

	/// <summary>
	/// Shows the phone's dialog; on_ok runs only when OK is pressed. Connecting has no buttons.
	/// </summary>
	public void PopUpDialog(EKMDialogType dialog_type, string message, Action on_ok)
	{
		mOnOK = on_ok;
		switch (dialog_type)
		{
			case EKMDialogType.OK:
				NativeDialog.Show(message, "OK");
				break;
			case EKMDialogType.OKCancel:
				NativeDialog.Show(message, "OK", "Cancel");
				break;
			case EKMDialogType.Connecting:
				NativeDialog.Show(message);
				break;
		}
	}

	private void OnDialogAnswered(bool is_ok)
	{
		Action on_ok = mOnOK;
		mOnOK = null;
		if (is_ok && on_ok != null)
		{
			on_ok();
		}
	}

	public void ShareByNative()
	{
		NativeDialog.Share(KMGlobalString.MSG_ShareText);
	}
}
