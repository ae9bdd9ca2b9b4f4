using UnityEngine;
using Prime31;

/// <summary>
/// Hears the ad networks' callbacks: once Chartboost has cached the more-apps page,
/// KMADManager.ShowMoreGames shows it instead of opening the web page.
/// </summary>
public class KMADListener : MonoBehaviour
{
	void OnEnable()
	{
		Chartboost.didCacheMoreAppsEvent += OnMoreAppsCached;
	}

	void OnDisable()
	{
		Chartboost.didCacheMoreAppsEvent -= OnMoreAppsCached;
	}

	private void OnMoreAppsCached(string location)
	{
		KMADManager.Instance.hasCachedMoreApps = true;
	}
}
