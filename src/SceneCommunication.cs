using UnityEngine;
using System.Collections.Generic;

public class SceneCommunication {
	
	private SceneName _name;
	
	/// <summary>
	/// The list is static, so messages outlive a scene load while the app runs.
	/// </summary>
	static private List<CommunicationData> _messages = new List<CommunicationData>();

	public SceneCommunication (SceneName name) {
		_name = name;
	}
	
	public void SendMessage (SceneName sceneName, object data) {
		_messages.Add(new CommunicationData(_name, sceneName, data));
	}
	
	/// <summary>
	/// Returns the messages for this scene and takes them out of the queue; messages for other
	/// scenes stay.
	/// </summary>
	public List<CommunicationData> RetrieveMessages () {
		List<CommunicationData> messages = new List<CommunicationData>();

		for (var i = 0; i < _messages.Count; i++) {
			CommunicationData message = _messages[i];
			if (message.Reciever == _name) {
				messages.Add(message);
			}
		}

		_messages.RemoveAll(message => message.Reciever == _name);

		return messages;
	}
}
