using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Reports the drag from press to release in screen pixels, but only if the release comes within
/// Time seconds of the press.
/// </summary>
public class SwipeInput : MonoBehaviour,
					 IPointerDownHandler,
					 IPointerUpHandler {
	
	public delegate void SwipeCallback(float swipeXValue,float swipeYValue);
	public SwipeCallback OnSwipe;

	private Vector2 firstSwipe;
	private bool allow;

	// How long it will record swipe(in second)
	public float Time = 1f;
	
	void Start () {
	}
	
	void Update () {
	}

	void Disallow () {
		allow = false;
	}

	public void OnPointerDown(PointerEventData eventData) {
		firstSwipe = eventData.position;

		allow = true;
		// Once Time seconds have passed, allow turns false and a slower release reports nothing.
		// An earlier press's timer is cancelled, so it cannot cut this press short.
		CancelInvoke("Disallow");
		Invoke("Disallow", Time);
	}

	public void OnPointerUp(PointerEventData eventData) {
		// A press at (100,200) and a release at (160,180) give (60,-20).
		Vector2 delta = eventData.position - firstSwipe;
		if (allow) {
			if (OnSwipe != null) {
				OnSwipe (delta.x, delta.y);
			}
		}
	}
}
