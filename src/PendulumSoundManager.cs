/*
 * Plays game audio on request: music runs on one source, while a single voice source swaps in the
 * hint clip, a random losing clip or a random winning clip, so each new voice line cuts off the
 * last.
 */
using UnityEngine;

public class PendulumSoundManager : MonoBehaviour {

	public static PendulumSoundManager instance;

	public AudioSource musicPlayer;
	public AudioClip[] playerDiedSounds;
	public AudioClip[] playerWinningSounds;
	public AudioSource playerVoiceSource;

	public AudioClip nonoSound;

	
	void Start () {
		instance = this;
	}
	
	void Update () {
	
	}

	public void playNonoSound()
	{
		playerVoiceSource.clip = nonoSound;
		playerVoiceSource.Play();
	}

	public void stopMusic () {
		musicPlayer.Stop();
	}

	public void playMusic () {
		musicPlayer.Play();
	}

	public void playLostSound () {
		playerVoiceSource.clip = playerDiedSounds[Random.Range(0, playerDiedSounds.Length)];
		playerVoiceSource.Play();
	}

	public void playWinningSound() {
		playerVoiceSource.clip = playerWinningSounds[Random.Range(0, playerWinningSounds.Length)];
		playerVoiceSource.Play();
	}
}
