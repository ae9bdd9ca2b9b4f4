/*
 * Button handlers for the failed-level dialog: one asks KMADManager for a video ad, the other
 * tells GameUIController the bonus step is done.
 */
using UnityEngine;

public class UIDialogFailedWithVideoAD : MonoBehaviour {

	private void OnEnable()
	{
		
	}
	
	public void BtnWatchVideoClick()
	{
		SoundController.Instance.PlaySound(ESoundFX.Click);
		KMADManager.Instance.ShowUnityAD();
	}

	public void BtnCloseClick()
	{
		SoundController.Instance.PlaySound(ESoundFX.Click);
		GameUIController.Instance.GotVideoADBonousDone();
	}
}
