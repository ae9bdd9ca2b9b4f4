/*
 * Shared settings: the free-version flag, platform facts read live from Unity's Application, and
 * store and more-games addresses. The rate address is built from the app identifier on each read.
 */
using UnityEngine;

public static class KMGlobalVar
{
	/// <summary>
	/// The free version shows ads.
	/// </summary>
	public static bool isFreeVersion = true;

	public static bool isMobile { get { return Application.isMobilePlatform; } }
	public static string platform { get { return Application.platform.ToString(); } }
	public static string appID { get { return Application.identifier; } }

	public static string more108kmGamesUrl = "https://moregames.example/";
	public static string rateURL { get { return "market://details?id=" + Application.identifier; } }
}
