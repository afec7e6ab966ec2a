/*
 * Keeps the sound on/off setting in PlayerPrefs under "sound", with 1 for on and 0 for off. If the
 * key is missing it is created as on. The matching on/off button object is shown, and
 * OnSoundChange is raised whenever the setting is switched.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour {

	public delegate void SoundStatusCallback (bool status);
	public SoundStatusCallback OnSoundChange;

	public GameObject OnButton;
	public GameObject OffButton;

	void Start () {
		if (!PlayerPrefs.HasKey("sound")) {
			PlayerPrefs.SetInt("sound", 1);
			PlayerPrefs.Save();
		}

		// Only the values 1 and 0 activate a button; any other stored value leaves both hidden.
		OnButton.SetActive(PlayerPrefs.GetInt("sound") == 1);
		OffButton.SetActive(PlayerPrefs.GetInt("sound") == 0);
	}

	void Update () {
	}

	/// <summary>
	/// The callback runs immediately with the current setting. A missing key is first created as
	/// on, so this never reports off by default.
	/// </summary>
	public void RequestStatus (SoundStatusCallback callback) {
		if (!PlayerPrefs.HasKey("sound")) {
			PlayerPrefs.SetInt("sound", 1);
			PlayerPrefs.Save();
		}
		callback(PlayerPrefs.GetInt("sound") == 1);
	}

	public void SoundToOn () {
		PlayerPrefs.SetInt("sound", 1);
		PlayerPrefs.Save();

		OnButton.SetActive(PlayerPrefs.GetInt("sound") == 1);
		OffButton.SetActive(PlayerPrefs.GetInt("sound") == 0);

		if (OnSoundChange != null) {
			OnSoundChange(true);
		}
	}

	public void SoundToOff () {
		PlayerPrefs.SetInt("sound", 0);
		PlayerPrefs.Save();

		OnButton.SetActive(PlayerPrefs.GetInt("sound") == 1);
		OffButton.SetActive(PlayerPrefs.GetInt("sound") == 0);

		if (OnSoundChange != null) {
			OnSoundChange(false);
		}
	}
}
