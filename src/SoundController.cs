/*
 * Plays menu and game audio. Awake loads the sound effect clips from Resources into a dictionary
 * keyed by ESoundFX, and Start applies volumes from ConfigManager. Background music clips are
 * loaded on first request. Effects can play once, loop, or be rate-limited through PlayPropSound,
 * while music loops on bgAudioSource.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundController : MonoBehaviour {
	public AudioSource soundFXSource;
	public AudioSource bgAudioSource;
	/// <summary>
	/// Filled once in Awake; PlaySound does nothing for an effect without an entry.
	/// </summary>
	private Dictionary<ESoundFX, AudioClip> soundFxPool = new Dictionary<ESoundFX, AudioClip>();
	private Dictionary<ESoundBgMusic, AudioClip> bgMusicPool = new Dictionary<ESoundBgMusic, AudioClip>();
	private static SoundController instance;
	
	public static SoundController Instance
	{		
		get
		{
			if(instance == null)
			{
				instance = (SoundController) FindObjectOfType(typeof(SoundController));
			}
			
			if(!instance)
			{
				Debug.LogError("SoundController could not find himself!");
			}

			return instance;
		}
	}

	/// <summary>
	/// Picks a random member of enum T; Random.Range with ints excludes its upper bound, so the
	/// index stays within 0 to Length-1.
	/// </summary>
	static T GetRandomEnum<T>()
	{
		Array values = System.Enum.GetValues(typeof(T));
		return (T) values.GetValue(UnityEngine.Random.Range(0, values.Length));
	}
	
	void Awake () {
		//------------Sound FX-----------
		soundFxPool.Add(ESoundFX.Click, Resources.Load ("_Sounds/SoundFx/sound_click") as AudioClip);
		soundFxPool.Add(ESoundFX.Cut1, Resources.Load ("_Sounds/SoundFx/sound_cut1") as AudioClip);
		soundFxPool.Add(ESoundFX.Cut2, Resources.Load ("_Sounds/SoundFx/sound_cut2") as AudioClip);
		soundFxPool.Add(ESoundFX.Cut3, Resources.Load ("_Sounds/SoundFx/sound_cut3") as AudioClip);
		soundFxPool.Add(ESoundFX.Cut4, Resources.Load ("_Sounds/SoundFx/sound_cut4") as AudioClip);
		soundFxPool.Add(ESoundFX.Failed, Resources.Load ("_Sounds/SoundFx/sound_failed") as AudioClip);
		soundFxPool.Add(ESoundFX.FoodDrop, Resources.Load ("_Sounds/SoundFx/sound_fooddrop") as AudioClip);
		soundFxPool.Add(ESoundFX.GetItem, Resources.Load ("_Sounds/SoundFx/sound_getitem") as AudioClip);
		soundFxPool.Add(ESoundFX.GameOver, Resources.Load ("_Sounds/SoundFx/sound_gameover") as AudioClip);
		soundFxPool.Add(ESoundFX.SuccGood, Resources.Load ("_Sounds/SoundFx/sound_success_good") as AudioClip);
		soundFxPool.Add(ESoundFX.SuccGreat, Resources.Load ("_Sounds/SoundFx/sound_success_great") as AudioClip);
		soundFxPool.Add(ESoundFX.SuccExcellent, Resources.Load ("_Sounds/SoundFx/sound_success_excellent") as AudioClip);
	}
	
	void Start () {		
		SetSoundFXVolume(ConfigManager.soundVolume);
		SetBgMusicVolume(ConfigManager.bgMusicVolume);
	}

	/// <summary>
	/// These hold the start time of the current three-second window and how many prop sounds have
	/// played in it.
	/// </summary>
	float lastPropRoundTime = 0f;
	int curRoundCount = 0;

	public void PlaySound(ESoundFX sound_fx, bool isLoop = false)
	{		
		if (soundFxPool.ContainsKey (sound_fx)) {
			if(isLoop)
			{
				GetComponent<AudioSource>().clip = soundFxPool[sound_fx];
				GetComponent<AudioSource>().loop = true;
				GetComponent<AudioSource>().Play();
			}
			else
			{
				GetComponent<AudioSource>().loop = false;
				GetComponent<AudioSource>().PlayOneShot(soundFxPool[sound_fx]);
			}
			
		}
	}

	public void PlayPropSound(ESoundFX sound_fx)
	{
		// At most five prop sounds play within three seconds of the window start. A call after
		// that opens a new window at the current time and resets the count to zero.
		if ((Time.time - lastPropRoundTime) < 3f) {
			if(curRoundCount < 5){
				PlaySound(sound_fx);
				curRoundCount ++;
			}
		} else {
			lastPropRoundTime = Time.time;
			curRoundCount = 0;
		}
	}
	
	public void StopAllSounds()
	{
		GetComponent<AudioSource>().Stop();
	}

	//------------
	public void PlayRandomBgMusic()
	{
		ESoundBgMusic bgmus = GetRandomEnum<ESoundBgMusic>();
		PlayBgMusic (bgmus);
	}
	
	public void PlayBgMusic(ESoundBgMusic bg_music)
	{
		// Music clips are loaded on first use and cached; only BGM_01 has a load path here.
		if (!bgMusicPool.ContainsKey (bg_music)) {
			switch (bg_music) {
			case ESoundBgMusic.BGM_01:
				bgMusicPool.Add (ESoundBgMusic.BGM_01, Resources.Load ("_Sounds/BgMusic/bgm_menu_game") as AudioClip);
				break;
				
			default:
				break;
			}
		}
		
		bgAudioSource.clip = bgMusicPool[bg_music];
		SetBgMusicVolume(ConfigManager.bgMusicVolume);
		bgAudioSource.loop = true;
		bgAudioSource.Play();
	}
	
	public void ToggleBgMusic(bool isOff)
	{
		if(isOff)
		{
			bgAudioSource.Stop();
		}
		else
		{
			bgAudioSource.Play();
		}
	}
	
	public void SetSoundFXVolume(float val)
	{
		soundFXSource.volume = val;
	}
	
	public void SetBgMusicVolume(float val)
	{
		// Music plays at a quarter of the configured volume, so 0.8 gives 0.2.
		bgAudioSource.volume = val * 0.25f;
	}
}
