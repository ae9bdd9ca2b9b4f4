using UnityEngine;

public class UIDialogFailedWithVideoAD : MonoBehaviour {

	/// <summary>
	/// Showing this dialog sets up nothing and reads no game state.
	/// </summary>
	private void OnEnable()
	{
		
	}
	
	
}
