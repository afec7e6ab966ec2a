/*
 * Message record holding the sending scene, the receiving scene and an untyped payload. Sender can
 * be reassigned after construction; receiver and payload are read-only.
 */
using UnityEngine;

public class CommunicationData {
	private SceneName _sender;
	private SceneName _reciever;
	private object _data;

	public CommunicationData (SceneName sender, SceneName reciever, object data) {
		_sender = sender;
		_reciever = reciever;
		_data = data;
	}

	public SceneName Sender {
		get {
			return _sender;
		}
		set {
			_sender = value;
		}
	}

	public SceneName Reciever {
		get {
			return _reciever;
		}
	}

	public object Data {
		get {
			return _data;
		}
	}
}
