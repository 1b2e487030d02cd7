using UnityEngine;

/// <summary>
/// Plays the game's sounds through this object's AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {

	public AudioClip overSound;
	public AudioClip blockStopSound;

	public void OverSound() {
		audio.PlayOneShot(overSound);
	}

	public void BlockStopSound() {
		audio.PlayOneShot(blockStopSound);
	}
}
