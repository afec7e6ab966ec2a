/*
 * Keeps this AudioSource muted or unmuted to match the SoundButton setting.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {

	private AudioSource audioSource;

	void Start () {
		audioSource = GetComponent<AudioSource>();

		Singleton<SoundButton>.Instance.OnSoundChange += OnChange;
		// Subscribing alone would only catch later switches, so the current status is also
		// requested once to set the starting mute state.
		Singleton<SoundButton>.Instance.RequestStatus(OnChange);
	}

	void Update () {
	}

	public void OnChange (bool status) {
		audioSource.mute = !status;
	}

}
