/*
 * When the splash logo finishes, loads the scene named by NextScene.
 */
using UnityEngine;

public class SplashManager : MonoBehaviour {

	public SceneName NextScene;
	public void OnEnable () {
		SplashLogo.Instance.OnFinished += OnSplashLogoFinished;
	}

	private void OnSplashLogoFinished () {
		Application.LoadLevel(NextScene.ToString());
	}
}
