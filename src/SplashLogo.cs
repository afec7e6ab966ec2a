/*
 * Raises OnFinished once DelayTime seconds have passed after start.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class SplashLogo : Singleton<SplashLogo> {

	public delegate void Callback();
	public event Callback OnFinished;

	[Range(0, 5)]
	public float DelayTime;

	void Start () {
		Callcallback();
	}

	public void Callcallback () {
		// If a Finish is already pending, the call is skipped, so repeated calls within the delay
		// raise only one event.
		if (!IsInvoking("Finish")) {
			Invoke("Finish", DelayTime);
		}
	}

	void Finish () {
		if (OnFinished != null) {
			OnFinished();
		}
	}
}
