/*
 * Opens the configured url through Application.OpenURL whenever this object is clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LinkButton : MonoBehaviour, IPointerClickHandler {
	public string url;

	public void OnPointerClick (PointerEventData eventData) {
		Application.OpenURL(url);
    }
}
