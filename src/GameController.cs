using UnityEngine;

/// <summary>
/// The game scene's state that the hook and the result dialogs read and set.
/// </summary>
public class GameController : MonoBehaviour
{
	public Rigidbody2D hookObjToFood;
	public int curLevelNum = 1;
	public int curScore = 0;
	public EMarginType succMarginType = EMarginType.None;

	private static GameController instance;

	public static GameController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (GameController)FindObjectOfType(typeof(GameController));
			}

			if (!instance)
			{
				Debug.LogError("GameController could not find himself!");
			}

			return instance;
		}
	}
}
