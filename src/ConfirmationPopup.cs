/*
 * A yes/no dialog. Show(message, callback) stores the callback, sets the text and opens the popup.
 * Yes or No then reports the answer to that callback and hides.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationPopup : BasicPopup<ConfirmationPopup> {

    public delegate void Callback(bool isYes);

    private Callback callback;

    public Text Message;

    protected override void OnHide() {

    }

    protected override void OnShow() {

    }

    /// <summary>
    /// Use this overload rather than the plain Show, because Yes and No invoke the stored callback
    /// directly.
    /// </summary>
    public void Show(string message,Callback callback) {
        this.callback = callback;
        Message.text = message;
        Show();
    }

    public void Yes() {
        callback(true);
        Hide();
    }

    public void No() {
        callback(false);
        Hide();
    }

    protected void Hide() {
        base.Hide();
    }
}
