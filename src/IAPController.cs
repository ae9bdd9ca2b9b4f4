using UnityEngine;
using System.Collections.Generic;
using Billing;

/// <summary>
/// In-app purchases through the store. Coin packs add their coins; remove ads turns the ads off.
/// </summary>
public class IAPController : MonoBehaviour
{
	private const string PRODUCT_REMOVE_ADS = "removeads";

	/// <summary>
	/// Coins of each pack, by the last part of its product ID.
	/// </summary>
	private static readonly Dictionary<string, int> coinPacks = new Dictionary<string, int> {
		{ "fewcoins", 500 },
		{ "somecoins", 1200 },
		{ "manycoins", 2500 },
		{ "lotsofcoins", 6000 }
	};

	private static IAPController instance;

	public static IAPController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (IAPController)FindObjectOfType(typeof(IAPController));
			}

			if (!instance)
			{
				Debug.LogError("IAPController could not find himself!");
			}

			return instance;
		}
	}

	public void DoBuyIAP(string product_id)
	{
		Store.Purchase(product_id, OnPurchased);
	}

	public void DoRestoreIAP()
	{
		Store.Restore(OnRestored);
	}

	private void OnPurchased(string product_id, bool is_paid)
	{
		if (!is_paid)
		{
			KM3rdSDKManager.Instance.PopUpDialog(EKMDialogType.OK, KMGlobalString.MSG_IAPFailed, null);
			return;
		}

		string product = product_id.Substring(product_id.LastIndexOf('.') + 1);
		if (product == PRODUCT_REMOVE_ADS)
		{
			RemoveADs();
		}
		else if (coinPacks.ContainsKey(product))
		{
			ConfigManager.totalCoins += coinPacks[product];
			ConfigManager.SaveAndSerialize(EPlayerPrefEnum.TOTAL_COINS, ConfigManager.totalCoins);
		}
	}

	/// <summary>
	/// Only remove ads is restored: coin packs are used up when bought.
	/// </summary>
	private void OnRestored(List<string> product_ids)
	{
		if (product_ids.Exists(id => id.EndsWith("." + PRODUCT_REMOVE_ADS)))
		{
			RemoveADs();
		}
		else
		{
			KM3rdSDKManager.Instance.PopUpDialog(EKMDialogType.OK, KMGlobalString.MSG_IAPNothingToRestore, null);
		}
	}

	private void RemoveADs()
	{
		KMADManager.Instance.RemoveAD();
		KMADManager.Instance.HideAllADBanners();
		KM3rdSDKManager.Instance.PopUpDialog(EKMDialogType.OK, KMGlobalString.MSG_IAPRemoveADsDone, null);
	}
}
