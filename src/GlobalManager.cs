using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// State shared by the menu and the game scene, and the changes between them.
/// </summary>
public static class GlobalManager
{
	public const string TAG_FoodObj = "FoodObj";

	public static bool isInit = false;

	/// <summary>
	/// The food that the menu hung on its hook.
	/// </summary>
	public static string foodNameFromMenu;

	public static Color[] bgColors = new Color[] {
		new Color(1f, 0.87f, 0.68f),
		new Color(0.75f, 0.9f, 0.98f),
		new Color(0.8f, 0.95f, 0.75f),
		new Color(0.98f, 0.78f, 0.8f)
	};

	/// <summary>
	/// Loads the saved state, or saves the first-run defaults.
	/// </summary>
	public static void Init()
	{
		ConfigManager.LoadAllConfig();
		isInit = true;
	}

	public static void StartNewGame()
	{
		SceneManager.LoadScene("Game");
	}

	public static void GotoMenuScene()
	{
		SceneManager.LoadScene("Menu");
	}
}
