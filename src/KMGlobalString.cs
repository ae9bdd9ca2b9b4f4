/*
 * English texts for the phone's dialogs and share sheet: purchase results, a coin shortage, the
 * buy confirmation and the share message.
 */
using UnityEngine;

public static class KMGlobalString
{
	public const string MSG_IAPRemoveADsDone = "The ads are removed.";
	public const string MSG_NotEnoughCoins = "Not enough coins.";
	public const string MSG_AreYouSureToBuyThisItem = "Are you sure to buy this item?";
	public const string MSG_IAPFailed = "The purchase was not completed.";
	public const string MSG_IAPNothingToRestore = "There is nothing to restore.";
	public const string MSG_ShareText = "I am cutting food on my phone. Can you beat my score?";
}
