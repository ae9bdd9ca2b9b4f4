/*
 * Shows the platform leaderboard through Unity's Social API. Instance finds the component in the
 * scene and caches it, searching again on each use while none is found.
 */
using UnityEngine;

public class GameCenterController : MonoBehaviour
{
	private static GameCenterController instance;

	public static GameCenterController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (GameCenterController)FindObjectOfType(typeof(GameCenterController));
			}

			if (!instance)
			{
				Debug.LogError("GameCenterController could not find himself!");
			}

			return instance;
		}
	}

	public void ShowLeaderboard()
	{
		Social.ShowLeaderboardUI();
	}
}
