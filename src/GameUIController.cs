using UnityEngine;

/// <summary>
/// The game scene's dialogs after a failed level: the video ad offer ends in the statistics.
/// </summary>
public class GameUIController : MonoBehaviour
{
	public const int VIDEO_AD_BONUS_COINS = 50;

	public GameObject dialogFailedWithVideoAD;
	public GameObject dialogStatistics;

	private static GameUIController instance;

	public static GameUIController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (GameUIController)FindObjectOfType(typeof(GameUIController));
			}

			if (!instance)
			{
				Debug.LogError("GameUIController could not find himself!");
			}

			return instance;
		}
	}

	/// <summary>
	/// The video was watched to the end: the bonus is added and saved, then the offer ends.
	/// </summary>
	public void ShowVideoADBonous()
	{
		ConfigManager.totalCoins += VIDEO_AD_BONUS_COINS;
		ConfigManager.SaveAndSerialize(EPlayerPrefEnum.TOTAL_COINS, ConfigManager.totalCoins);
		GotVideoADBonousDone();
	}

	public void GotVideoADBonousDone()
	{
		dialogFailedWithVideoAD.SetActive(false);
		dialogStatistics.SetActive(true);
	}
}
