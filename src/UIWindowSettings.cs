/*
 * Settings window: two sliders edit the sound-effect and music volumes, and each change is stored
 * in ConfigManager, saved under its EPlayerPrefEnum key and applied to SoundController. The other
 * buttons play a click and then open more games, the rating page or native sharing.
 */
using UnityEngine;
using com.syderex.utils;
using UnityEngine.UI;

public class UIWindowSettings : MonoBehaviour {

    public Slider sldSoundFX;
    public Slider sldBgMusic;

    private void Start()
    {
        // 为Slider注册事件
        sldSoundFX.onValueChanged.AddListener((float a) => { UpdateSoundFX(sldSoundFX.value); });
        // The lambdas ignore their argument and read the slider's value, which is the same number
        // the event delivers.
        sldBgMusic.onValueChanged.AddListener((float a) => { UpdateBgMusic(sldBgMusic.value); });
    }

    /// <summary>
    /// Setting the slider values here fires onValueChanged when they differ, which saves the same
    /// volumes again. On the first activation Start has not yet added the listeners, so nothing is
    /// saved then.
    /// </summary>
    private void OnEnable()
    {
        sldSoundFX.value = ConfigManager.soundVolume;
        sldBgMusic.value = ConfigManager.bgMusicVolume;
    }

    /// <summary>
    /// Order is memory, then storage, then audio; for example, dragging to 0.4 stores 0.4, saves it
    /// and sets the effects volume to 0.4.
    /// </summary>
    private void UpdateSoundFX(float val)
    {
        ConfigManager.soundVolume = val;
        ConfigManager.SaveAndSerialize(EPlayerPrefEnum.SOUND_VOLUME, val);
        SoundController.Instance.SetSoundFXVolume(val);
    }

    private void UpdateBgMusic(float val)
    {
        ConfigManager.bgMusicVolume = val;
        ConfigManager.SaveAndSerialize(EPlayerPrefEnum.BGMUSIC_VOLUME, val);
        SoundController.Instance.SetBgMusicVolume(val);
    }

    public void CloseDialog()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        gameObject.SetActive(false);
    }

    public void BtnMoreGamesClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        KMADManager.Instance.ShowMoreGames();
    }

    public void BtnRateUsClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);
        Application.OpenURL(KMGlobalVar.rateURL);
    }

    public void BtnShareClick()
    {
        SoundController.Instance.PlaySound(ESoundFX.Click);

        // The window closes before the native share opens.
        gameObject.SetActive(false);

        KM3rdSDKManager.Instance.ShareByNative();
    }

}
