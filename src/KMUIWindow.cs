using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The menu's windows by name. Showing one leaves the others as they are: the shop and the
/// settings are dialogs over the main menu and hide themselves.
/// </summary>
public static class KMUIWindow
{
	public static Dictionary<string, GameObject> allWindows = new Dictionary<string, GameObject>();

	public static void Add(GameObject window)
	{
		allWindows[window.name] = window;
	}

	public static void Show(string name)
	{
		GameObject window;
		if (allWindows.TryGetValue(name, out window))
		{
			window.SetActive(true);
		}
		else
		{
			Debug.LogError("KMUIWindow has no window " + name);
		}
	}
}
