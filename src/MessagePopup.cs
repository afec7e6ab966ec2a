/*
 * Popup that writes a text into its label before playing the show trigger; its show and hide hooks
 * do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopup : BasicPopup<MessagePopup> {

	public Text message;

	protected override void OnHide () {}

	protected override void OnShow () {}

	public void Show (string message) {
		this.message.text = message;
		Show();
	}
}
