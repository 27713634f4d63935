/*
 * Adds an AudioSource at Start; Crash, once enumerated, plays the crash clip one time on it at the
 * given volume.
 */
using UnityEngine;
using System.Collections;

public class SoundController : MonoBehaviour {


	public AudioClip crashSound;
	private AudioSource crashSource;



	void Start () {

		crashSource = (AudioSource)gameObject.AddComponent (typeof(AudioSource));

	}



	public IEnumerator Crash (float volume) {

		crashSource.PlayOneShot (crashSound, volume);
		yield break;

	}
}
