/*
 * Plays looping menu music and one-shot click and bell sounds on two sources. Every frame, Update
 * mutes or unmutes each source from the Music and Sound PlayerPrefs, where a missing key means on.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Audio;

public class MainMenuSoundManager : MonoBehaviour {

	public AudioClip buttonClickSound, menuMusic,Bell;
	public AudioSource SoundAudioSource, MusicAudioSource;
	int mSoundPreviousID, mSoundCurrentID;

	void Start () {
		PlayMusic (0);
	}

	void Update () 
	{
		// Checked every frame so a settings toggle takes effect without a restart.
		if (PlayerPrefs.GetInt (GameConstants.Music, 1) == 1) {
			MusicAudioSource.mute = false;
		} else {
			MusicAudioSource.mute = true;
		}
		if (PlayerPrefs.GetInt (GameConstants.Sound, 1) == 1) {
			SoundAudioSource.mute = false;
		} else {
			SoundAudioSource.mute = true;
		}
	}

	/// <summary>
	/// Id 0 is the click and id 1 is the bell; other ids do nothing, and nothing plays while sound
	/// is off.
	/// </summary>
	public void PlaySound(int pSoundID)
	{
		if (PlayerPrefs.GetInt (GameConstants.Sound, 1) == 0) {
			return;
		}
		switch (pSoundID) {
		case 0:
			StartCoroutine (PlaySoundWithDelay (buttonClickSound, 0, false, 1, 1));
			break;
		case 1:
			StartCoroutine (PlaySoundWithDelay (Bell, 0, false, 1, 1));
			break;
		}
	}
	/// <summary>
	/// Only id 0 (menu music) is handled; nothing happens when music is off.
	/// </summary>
	public void PlayMusic(int pMusicID)
	{
		if (PlayerPrefs.GetInt (GameConstants.Music, 1) == 0) {
			return;
		}
		MusicAudioSource.mute = false;
		switch (pMusicID) {
		case 0:
			MusicAudioSource.clip = menuMusic;
			MusicAudioSource.volume = 1.0f;
			MusicAudioSource.loop = true;
			MusicAudioSource.Play ();
			break;
		}
	}
	/// <summary>
	/// Reconfigures the single shared source, so a new sound cuts off one still playing. The final
	/// wait only keeps the coroutine alive for the clip's length.
	/// </summary>
	IEnumerator PlaySoundWithDelay(AudioClip pSound, float pDelay, bool pLooped, float pPitch, float volum)
	{
		yield return new WaitForSeconds(pDelay);

		SoundAudioSource.clip = pSound;
		SoundAudioSource.loop = pLooped;
		SoundAudioSource.pitch = pPitch;
		SoundAudioSource.volume = volum;
		SoundAudioSource.mute = false;
		SoundAudioSource.Play();
		yield return new WaitForSeconds (pSound.length);
	}
}
