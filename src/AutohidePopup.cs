/*
 * Popup that plays a show trigger on its Animator and then hides itself after a delay. Show sets
 * the trigger and a flag. FixedUpdate then waits until layer 0 has actually entered the show state
 * before it schedules Hide, so the ShowingTime countdown excludes the opening transition. Start
 * must run before Show, because Show uses the Animator it caches.
 */
using UnityEngine;

/// <summary>
/// this class controls the popup behaviour
/// and using Animator for popup status controller
/// </summary>
[RequireComponent (typeof(Animator))]
public abstract class AutohidePopup<T> : Singleton<T> where T: MonoBehaviour {
	
	public float ShowingTime = 1;
	public string ShowState = "Show";
	public string HideState = "Hide";

	private Animator animator;

	protected virtual void Start () {
		animator = GetComponent<Animator>();
	}

	protected abstract void OnShow ();
	protected abstract void OnHide ();

	private bool calledForShowing;
	public void FixedUpdate () {
		if (calledForShowing) {
			if (IsShowing) {
				// The call is by method name. It runs Hide ShowingTime seconds after the show
				// state is first seen; with ShowingTime 1 that is one second after the animation
				// arrives.
				Invoke("Hide", ShowingTime);
				calledForShowing = false;
			}
		}
	}

	public void Show () {
		animator.SetTrigger(ShowState);		
		calledForShowing = true;

		OnShow();
	}

	public void Hide () {
		animator.SetTrigger(HideState);
		OnHide();
	}

	public bool IsShowing {
		get {
			return animator.GetCurrentAnimatorStateInfo(0).IsName(ShowState);
		}
	}
}
