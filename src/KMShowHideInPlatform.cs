using UnityEngine;

public class KMShowHideInPlatform : MonoBehaviour {

	public bool isShowIniOS = true;
	public bool isShowInAndroid = true;
	void Start () {
		// Hidden first; it stays hidden only when isShowInAndroid is false.
		gameObject.SetActive (false);
		if(isShowInAndroid){
			gameObject.SetActive (true);
		}
	}
}
