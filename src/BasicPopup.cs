using UnityEngine;

/// <summary>
/// this class controls the popup behaviour
/// and using Animator for popup status controller
/// </summary>

[RequireComponent (typeof(Animator))]
public abstract class BasicPopup<T> : Singleton<T> where T: MonoBehaviour {
	
	/// <summary>
	/// Assigned on the component, not fetched with GetComponent. Unlike AutohidePopup, this popup
	/// has no timed hide.
	/// </summary>
	public Animator animator;

	protected abstract void OnShow ();
	protected abstract void OnHide ();

	public string ShowState = "Show";
	public string HideState = "Hide";

	/// <summary>
	/// OnShow runs right after the trigger, before the animator changes state.
	/// </summary>
	public void Show () {
		animator.SetTrigger(ShowState);
		OnShow();
	}

	public void Hide () {
		animator.SetTrigger(HideState);
		OnHide();
	}

	/// <summary>
	/// Reads layer 0 only, and is false while the animator is still moving into ShowState.
	/// </summary>
	public bool IsShowing {
		get {
			return animator.GetCurrentAnimatorStateInfo(0).IsName(ShowState);
		}
	}
}
