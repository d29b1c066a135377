/*
 * Plays the tap, success and game-over clips through the object's AudioSource; PlayOneShot lets
 * each clip overlap any sound already playing.
 */
using UnityEngine;

public class EffectSound : MonoBehaviour
{
	public AudioClip tapSound;
	public AudioClip successSound;
	public AudioClip gameOverSound;
	private AudioSource audioSound;

	void Awake()
	{
		audioSound = GetComponent<AudioSource>();
	}

	public void playTap()
	{
		audioSound.PlayOneShot(tapSound);
	}

	public void playSuccess()
	{
		audioSound.PlayOneShot(successSound);
	}

	public void playGameOver()
	{
		audioSound.PlayOneShot(gameOverSound);
	}
}
