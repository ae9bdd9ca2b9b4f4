/*
 * Fills the end-of-game statistics dialog and routes its buttons to sharing, the menu, rating, the
 * leaderboard or a new game. The level and score come from GameController, and the best values
 * from ConfigManager.
 */
using UnityEngine;
using com.syderex.utils;
using UnityEngine.UI;

public class UIDialogStatistics : MonoBehaviour {

    public Text txtLevel;
    public Text txtLevelBest;
    public Text txtScore;
    public Text txtScoreBest;

    /// <summary>
    /// Runs each time the dialog is shown, so the texts reflect the game that just ended rather
    /// than the values at creation.
    /// </summary>
    private void OnEnable()
    {
        txtLevel.text = GameController.Instance.curLevelNum.ToString();
        txtLevelBest.text = ConfigManager.bestLevelNum.ToString();
        txtScore.text = GameController.Instance.curScore.ToString();
        txtScoreBest.text = ConfigManager.bestScore.ToString();
    }

    /// <summary>
    /// Unlike the other buttons here, sharing plays no click sound.
    /// </summary>
    public void BtnShareClick()
    {
        KM3rdSDKManager.Instance.ShareByNative();
    }

    public void BtnHomeClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        GlobalManager.GotoMenuScene();
    }

    public void BtnRateUsClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        Application.OpenURL(KMGlobalVar.rateURL);
    }

    public void BtnGameCenterClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        GameCenterController.Instance.ShowLeaderboard();
    }

    /// <summary>
    /// Starts a fresh game straight from the dialog instead of returning to the menu.
    /// </summary>
    public void BtnRefreshClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        GlobalManager.StartNewGame();
    }
}
