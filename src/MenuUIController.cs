/*
 * Drives the main menu. Awake initializes GlobalManager if needed. Start registers each
 * CanvasGroup panel under menuUIParentObj with KMUIWindow, shows the main panel and starts the
 * menu music. The Btn methods answer button presses, and each plays a click sound first.
 */
using UnityEngine;

public class MenuUIController : MonoBehaviour
{
	public Transform menuUIParentObj;

	private static MenuUIController instance;

	public static MenuUIController Instance
	{		
		get
		{
			// The instance is found lazily by a scene search and cached; if none exists, the error
			// is logged and null is returned.
			if(instance == null)
			{
				instance = (MenuUIController) FindObjectOfType(typeof(MenuUIController));
			}
			
			if(!instance)
			{
				Debug.LogError("MenuUIController could not find himself!");
			}
			
			return instance;
		}
	}

	//==================================
	public void InitAllPanels()
	{
		// The window registry is static, so it is emptied before registering, which keeps entries
		// from an earlier load out of it. Only direct children that carry a CanvasGroup are added.
		KMUIWindow.allWindows.Clear();

		foreach (Transform childTrans in menuUIParentObj) {			
			if (null == childTrans) {
				continue;
			}
			
			CanvasGroup parent = childTrans.GetComponent<CanvasGroup>();
			if (null == parent) {
				continue;
			}
			
			KMUIWindow.Add(parent.gameObject);
		}
	}

	public void Awake()
	{
		if (!GlobalManager.isInit) {
			GlobalManager.Init ();
		}
	}

	public void Start ()
	{
		InitAllPanels();
		KMUIWindow.Show("01_MenuMain");
		SoundController.Instance.PlayBgMusic (ESoundBgMusic.BGM_01);
	}

	//============================
	public void BtnPlay()
	{
		SoundController.Instance.PlaySound (ESoundFX.Click);
		GlobalManager.StartNewGame ();
	}

	public void BtnShowGameCenterLeaderboard()
	{	
		SoundController.Instance.PlaySound (ESoundFX.Click);
		GameCenterController.Instance.ShowLeaderboard ();
		Debug.Log ("Share to GameCenter.");
	}

	public void BtnShowShopNormal()
	{
		SoundController.Instance.PlaySound (ESoundFX.Click);
		KMUIWindow.Show ("02_MenuShop");
		UIWindowShop.Instance.ShowShopNormal ();
	}

	public void BtnShowShopIAPItems()
	{
		SoundController.Instance.PlaySound (ESoundFX.Click);
		KMUIWindow.Show ("02_MenuShop");
		UIWindowShop.Instance.ShowShopIAPItems ();
	}

	public void BtnMoreGames()
	{
		SoundController.Instance.PlaySound (ESoundFX.Click);
		KMADManager.Instance.ShowMoreGames ();
	}
}
