/*
 * Plays its required AudioSource on request.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class StepSound : Singleton<StepSound> {
	private AudioSource audioSource;
	
	void Start () {
		audioSource = GetComponent<AudioSource>();
	}

	public void Play () {
		audioSource.Play();
	}
}
