using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reports the app session to Umeng. Kept across scene loads so pause, resume and quit are still
/// reported.
/// </summary>
public class UmengManager : MonoBehaviour {

	/// <summary>
	/// Starts true so the first pause callback reports a pause; every callback then flips it.
	/// </summary>
	private bool isPause = true;

	void Start () {
		DontDestroyOnLoad(this.transform.gameObject);
		Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
	}
	
	void OnApplicationPause() {
		if (isPause) {
			Umeng.Analytics.onPause();
		} else {
			Umeng.Analytics.onResume (Umeng.Analytics.AppKey, Umeng.Analytics.ChannelId);
		}
		isPause = !isPause;
	}

	void OnApplicationQuit() {
		Umeng.Analytics.onKillProcess ();
	}

}
