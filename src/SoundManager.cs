/*
 * Plays the purchase clip on the AudioSource found on its own GameObject.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip BuyItem;

	public void PlayBuyItem () {
		GetComponent<AudioSource>().PlayOneShot(BuyItem);
	}
}
