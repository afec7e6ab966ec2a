/*
 * Checks a server for the app's current version when the scene starts. If the server reports a
 * different version, it plays the Animator's "Show" trigger and reports true through OnFinish. A
 * network error, a matching version, or no reply within 5 seconds reports false. IsUpdateFinish
 * makes sure only the first of these results is delivered. OnClick opens the store page.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MiniJSON;

[RequireComponent (typeof(Animator))]
public class UpdateChecker :  Singleton<UpdateChecker> {
	public delegate void FinishCallback (bool hasNewVersion);
	public FinishCallback OnFinish;

	public string CurrentVersion = "1.1.1";
	
	public string VERSION_URL = "https://updates.example/api/app-installs/current-version";
	public string STORE_URL = "https://play.google.com/store/apps/details?id=com.example.game";
	public static string ServerVersion;

	private Animator animator;

	[HideInInspector]
	public bool IsUpdateFinish;
	[HideInInspector]
	public bool IsHasNewVersion;
	
	void Start () {
		animator = GetComponent<Animator>();
		// Until a reply arrives, the server version is taken to be the local one.
		ServerVersion = CurrentVersion;
		StartCoroutine("CheckUpdate");
		// This is the timeout. If no reply comes within 5 seconds, the check is reported as having
		// no new version.
		Invoke("HasntNewVersion", 5);
	}

	private void HasNewVersion () {
		IsUpdateFinish = true;
		IsHasNewVersion = true;

		animator.SetTrigger("Show");

		// The pending timeout is cancelled so it cannot report a second result after this one.
		CancelInvoke("HasntNewVersion");
		if (OnFinish != null) {
			OnFinish(true);
		}
	}

	private void HasntNewVersion () {
		IsUpdateFinish = true;
		IsHasNewVersion = false;

		CancelInvoke("HasntNewVersion");
		if (OnFinish != null) {
			OnFinish(false);
		}
	}

	private IEnumerator CheckUpdate () {
		WWWForm form = new WWWForm();
		form.AddField("token", "YOUR_API_TOKEN");
		
		WWW www = new WWW(VERSION_URL);
		
		yield return www;
		// A reply after the timer has reported no new version is dropped, so listeners get one result.
		if (IsUpdateFinish) {
			yield break;
		}
		
		if (www.error == null) {
			Debug.Log(www.text);
			// The reply is expected to be a JSON object whose "data" object holds a string
			// "version".
			var dict = Json.Deserialize(www.text) as Dictionary<String, object>;
			var data = dict["data"] as Dictionary<String, object>;
			
			ServerVersion = (string) data["version"];
			Debug.Log(ServerVersion);
			
			// Any difference counts as a new version, because the two are compared as strings. A
			// server "1.1.0" against a local "1.1.1" also plays the show trigger.
			if (ServerVersion != CurrentVersion) {
				HasNewVersion();
			} else {
				HasntNewVersion();
			}

		} else {
			// A request error is reported as no new version.
			HasntNewVersion();
		}
	}

	public void OnClick () {
		Application.OpenURL(STORE_URL);
		Debug.Log("Open URl" );
	}
}
