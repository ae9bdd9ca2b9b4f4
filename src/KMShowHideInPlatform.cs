using UnityEngine;

public class KMShowHideInPlatform : MonoBehaviour {

	public bool isShowIniOS = true;
	public bool isShowInAndroid = true;
	void Start () {
		// Hidden first; it stays hidden when the flag of the platform it runs on is false.
		gameObject.SetActive (false);
		if(Application.platform == RuntimePlatform.IPhonePlayer ? isShowIniOS : isShowInAndroid){
			gameObject.SetActive (true);
		}
	}
}
