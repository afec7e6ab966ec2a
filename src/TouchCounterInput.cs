/*
 * Counts taps within a recording window and publishes the total when the window closes. Unless
 * ManualStar is set, the first tap opens the window and counts as 1. Unless ManualStop is set, the
 * window closes after RecordingTime seconds. For example, three taps within 0.5 seconds call
 * OnTouchCollected(3). StopRecording moves the pending count into touchCount, whose setter raises
 * the callback.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchCounterInput : MonoBehaviour,
							  IPointerDownHandler {

	private int _touch;
	private bool isRecording;
	private int touchCounter = 0;

	/// <summary>
	/// Assigning through this lower-case property raises OnTouchCollected; TouchCount reads the
	/// same value without a setter.
	/// </summary>
	public int touchCount {
		get {
			return _touch;
		}

		set {
			_touch = value;

			if (OnTouchCollected != null) {
				OnTouchCollected(_touch);
			}
		}
	}

	public int TouchCount {
		get {
			return _touch;
		}
	}

	public bool IsRecording {
		get { return isRecording; }
	}

	public delegate void TouchCallback(int touchCount);
	public TouchCallback OnTouchCollected;

	[Tooltip("Start counting touch when calling StartCounting()")]
	public bool ManualStar;

	[Tooltip("Stop counting touch when calling StopCounting()")]
	public bool ManualStop;

	[Tooltip("How long recording when it was ManualStop=false")]
	[Range(0.001f, 5)]
	public float RecordingTime = 0.5f;

	/// <summary>
	/// Clears only the published count. The count of the window in progress is untouched, and no
	/// callback is raised.
	/// </summary>
	public void Reset () {
		_touch = 0;
	}

	public void StartCounting () {
		isRecording = true;

		if (!ManualStop) {
			Invoke("StopRecording", RecordingTime);
		}
	}

	public void StopCounting () {
		StopRecording();
	}

	public void OnPointerDown (PointerEventData eventData) {
		if (isRecording) {
			touchCounter++;
		} else {
			if (!ManualStar) {
				isRecording = true;
				touchCounter = 1;
				if (!ManualStop) {
					Invoke("StopRecording", RecordingTime);
				}
			}
		}
	}

	/// <summary>
	/// Also reached by StopCounting, so a manual stop publishes the count the same way.
	/// </summary>
	private void StopRecording () {
		isRecording = false;
		touchCount = touchCounter;
		touchCounter = 0;
	}
}
