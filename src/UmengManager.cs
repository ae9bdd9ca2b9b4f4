using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reports the app session to Umeng. Kept across scene loads so pause, resume and quit are still
/// reported.
/// </summary>
public class UmengManager : MonoBehaviour {

	/// <summary>
	/// The state that the engine's last pause callback sent; the app starts running.
	/// </summary>
	private bool isPause = false;

	void Start () {
		DontDestroyOnLoad(this.transform.gameObject);
		Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	void OnApplicationPause(bool pauseStatus) {
		isPause = pauseStatus;
		if (isPause) {
			Umeng.Analytics.onPause();
		} else {
			Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
	}

	void OnApplicationQuit() {
		Umeng.Analytics.onKillProcess ();
	}

}
