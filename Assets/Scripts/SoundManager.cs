/*
 * Plays clips on two sources, each gated by a PlayerPrefs switch that counts as on unless it was
 * set to 0. Music ID 2 picks the failed-level clip and any other ID the level-complete clip; the
 * voice-over is a random pick from the array.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip levelFailedMusic, levelCompleteMusic;
	public AudioClip[] voiceOvers;
	public AudioSource SoundAudioSource, MusicAudioSource;

	public void PlayMusic(int pMusicID)
	{
		if (PlayerPrefs.GetInt (GameConstants.Music, 1) == 0) {
			return;
		}
		MusicAudioSource.clip = pMusicID == 2 ? levelFailedMusic : levelCompleteMusic;
		MusicAudioSource.loop = false;
		MusicAudioSource.Play ();
	}

	public void PlayVoiceOverSound()
	{
		if (PlayerPrefs.GetInt (GameConstants.Sound, 1) == 0) {
			return;
		}
		SoundAudioSource.clip = voiceOvers [Random.Range (0, voiceOvers.Length)];
		SoundAudioSource.Play ();
	}
}
