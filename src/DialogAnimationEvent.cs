using UnityEngine;

/// <summary>
/// Animation-event receiver. Opening and closing queue the same DialogEvent name, so listeners
/// cannot tell the two apart.
/// </summary>
public class DialogAnimationEvent : MonoBehaviour {

	public void OnAnimation_OnClose(){
		EventManager.QueueEvent(new Ev.Animation.DialogEvent("event_a"));
	}

	public void OnAnimation_OnOpen(){
		EventManager.QueueEvent(new Ev.Animation.DialogEvent("event_a"));
	}
}
