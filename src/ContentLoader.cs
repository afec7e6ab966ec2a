/*
 * Loads a scene asynchronously but holds it back from activating. Once loading reaches 0.9, the
 * point where Unity pauses while activation is disallowed, Update calls the stored callback once
 * and clears it. A later Activate lets the scene switch. Load must come before Activate.
 */
using UnityEngine;
using System.Collections;

public class ContentLoader : MonoBehaviour {

	public delegate void Callback();
	private AsyncOperation loadingProcess;

	private Callback callback;

	public AsyncOperation LoadingProcess {
		get { return loadingProcess; }
	}

	public float Progress {
		get { return loadingProcess == null ? 0 : loadingProcess.progress; }
	}

	public bool IsFinished {
		get { return loadingProcess != null && loadingProcess.progress >= 0.9f ; }
	}

	public bool IsStarted {
		get {
			return loadingProcess != null;
		}
	}

	void Update () {
		// The callback runs on the frame where IsFinished first holds, and is then cleared so it
		// does not repeat.
		if (IsStarted && IsFinished && callback != null) {
			if (loadingProcess.isDone) {
				Reset();
			} else if (callback != null) {
				callback();
				callback = null;
			}
		}
	}

	public void Load (SceneName sceneName, Callback callback) {
		StartCoroutine(LoadNow(sceneName.ToString()));
		this.callback = callback;
	}

	public void Load (string sceneName, Callback callback) {
		StartCoroutine(LoadNow(sceneName));
		this.callback = callback;
	}

	IEnumerator LoadNow (string sceneName) {
		// StartCoroutine runs this far before returning, so loadingProcess is set before Load
		// stores the callback.
		loadingProcess = Application.LoadLevelAsync(sceneName);
		loadingProcess.allowSceneActivation = false;
		yield return loadingProcess;
	}

	public void Activate() {
		loadingProcess.allowSceneActivation = true;
	}

	private void Reset () {
		loadingProcess = null;
		callback = null;
	}
}
