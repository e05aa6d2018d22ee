/*
 * Plays music and sound effects and keeps both on/off settings in saved data, where 0 means on and
 * any other value means off. A music change runs a coroutine that sets quiet to fade the music
 * down for half a second, swaps the clip, then sets loud to fade it up for half a second; Update
 * does the actual volume stepping. Effects play on whichever AudioSource is passed. A setting
 * change or a resume also refreshes the options UI buttons.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : Manager {
	
	//Music AudioSource
	AudioSource mainAudioSource;

	public AudioSource mainSoundAudioSource;

	public AudioClip backgroundMusic;
	public AudioClip combatMusic;
	
	public AudioClip buttonSound;
	public AudioClip coinSound;
	public AudioClip chestOpenSound;
	
	bool quiet;
	bool loud;
	
	public void PlayCombatMusic(){ ChangeMusic(combatMusic); }
	
	public void PlayCoinSound(AudioSource audioSource){ PlaySoundSpecific(audioSource, coinSound); }
	public void PlayButtonSound(){ PlaySoundSpecific(mainSoundAudioSource, buttonSound); }
	public void PlayChestOpenound(){ PlaySoundSpecific(mainSoundAudioSource, chestOpenSound); }
	
	void Awake () {
		// Every music method uses this source, so it must be fetched before any music plays.
		mainAudioSource = GetComponent<AudioSource>();
	}
	
	public override void InitializeManager(){
		// Cleared so that the city's music always counts as new and starts, even when it matches
		// the previous clip.
		backgroundMusic = null;
		if (GetActiveCity().cityMusic != null){
			ChangeMusic(GetActiveCity().cityMusic);
		}
		
		RefreshSound();
		RefreshMusic();
	}
	
	IEnumerator ChangeMusicIEnumerator(){
		quiet = true;
		loud = false;
		
		yield return new WaitForSeconds(0.5f);
		
		mainAudioSource.clip = backgroundMusic;
		mainAudioSource.Play();
		
		quiet = false;
		loud = true;
		
		yield return new WaitForSeconds(0.5f);
		
		loud = false;
	}
	
	/// <summary>
	/// Any non-null clip that differs from the current one starts the fade and swap;
	/// backgroundMusic changes at once, but the clip only plays half a second later.
	/// </summary>
	public void ChangeMusic(AudioClip newMusic){
		if (newMusic != null){
			if (backgroundMusic == null){
				backgroundMusic = newMusic;
				StartCoroutine(ChangeMusicIEnumerator());
			} else if (newMusic != backgroundMusic){
				backgroundMusic = newMusic;
				StartCoroutine(ChangeMusicIEnumerator());
			}
		}
	}
	
	/// <summary>
	/// Volume moves about 1 per second and is checked before each step, so it can pass 0 or 1
	/// slightly. Quiet lowers it; loud raises it only while music is on, which overtakes the 0.6
	/// set by RefreshMusic. With neither flag set, the volume is left alone.
	/// </summary>
	void Update(){
		if (quiet){
			if (mainAudioSource.volume > 0){
				mainAudioSource.volume -= Time.deltaTime;
			}
		} else {
			if (loud){
				if (IsMusicOn()){
					if (mainAudioSource.volume < 1){
						mainAudioSource.volume += Time.deltaTime;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Plays only when the clip and source exist, sound is on, the source is enabled and the
	/// listener is not paused; the source's volume is then set to 1.
	/// </summary>
	public void PlaySoundSpecific(AudioSource newAudioSource, AudioClip musicToPlay){
		if (musicToPlay == null){
			return;
		}
		
		if (IsSoundOn()){
			if (newAudioSource != null){
				if (newAudioSource.enabled){
					if (!AudioListener.pause){
						newAudioSource.PlayOneShot(musicToPlay);
						if (IsSoundOn()){
							newAudioSource.volume = 1;
						} else {
							newAudioSource.volume = 0;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// On resume, both settings are reapplied to the volume and the option buttons.
	/// </summary>
	void OnApplicationPause(bool pauseStatus){
		if (!pauseStatus){
			RefreshSound();
			RefreshMusic();
		}
	}
	
	public void ToggleMusic(){
		if (IsMusicOn()){
			TurnMusicOff();
		} else {
			TurnMusicOn();
		}
	}
	
	public bool IsMusicOn(){
		if (GetSaveManager().GetSaveData("music") == 0){
			return true;
		}
		return false;
	}
	
	public void TurnMusicOn(){
		GetSaveManager().SaveData("music", 0);
		RefreshMusic();
	}
	
	public void TurnMusicOff(){
		GetSaveManager().SaveData("music", 1);
		RefreshMusic();
	}
	
	/// <summary>
	/// Sets the music volume to 0.6 when music is on and 0 when it is off; a running fade can move
	/// it afterwards.
	/// </summary>
	public void RefreshMusic(){
		if (IsMusicOn()){
			mainAudioSource.volume = 0.6f;
		} else {
			mainAudioSource.volume = 0;
		}
		
		GetUIManager().optionsUI.ToggleMusicAndSoundButtons();
	}
	
	public void ToggleSound(){
		if (IsSoundOn()){
			TurnSoundOff();
		} else {
			TurnSoundOn();
		}
	}
	
	public bool IsSoundOn(){
		if (GetSaveManager().GetSaveData("sound") == 0){
			return true;
		}
		return false;
	}
	
	public void TurnSoundOn(){
		GetSaveManager().SaveData("sound", 0);
		RefreshSound();
	}
	
	public void TurnSoundOff(){
		GetSaveManager().SaveData("sound", 1);
		RefreshSound();
	}
	
	/// <summary>
	/// Only refreshes the option buttons, because effect volume is set on each play.
	/// </summary>
	public void RefreshSound(){
		
		GetUIManager().optionsUI.ToggleMusicAndSoundButtons();
	}
}
