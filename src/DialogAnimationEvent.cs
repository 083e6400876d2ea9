using UnityEngine;

/// <summary>
/// Animation-event receiver. Closing queues the DialogEvent named by closeMessage, set per dialog.
/// </summary>
public class DialogAnimationEvent : MonoBehaviour {

	public string closeMessage;

	public void OnAnimation_OnClose(){
		EventManager.QueueEvent(new Ev.Animation.DialogEvent(closeMessage));
	}

	public void OnAnimation_OnOpen(){
		EventManager.QueueEvent(new Ev.Animation.DialogEvent("event_a"));
	}
}
