using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Static event hub. Listeners register per event class and get only events of exactly that class.
/// TriggerEvent delivers at once. QueueEvent delivers on a later frame: a hidden pump object, kept
/// across scenes, delivers in its Update the events queued before this frame began (by
/// Time.frameCount), in order; events queued during a frame wait for the next one. A listener
/// removed during delivery gets nothing more; one added during delivery starts with the next
/// event. When the pump object is gone (the engine was reset), the next AddListener or QueueEvent
/// clears all listeners and queued events and makes a new pump.
/// </summary>
public static class EventManager
{
	public delegate void EventDelegate<T>(T e) where T : GameEvent;

	// Each listener is kept as its own delegate (to find it on removal) and a call taking GameEvent.
	class Listener
	{
		public Delegate del;
		public Action<GameEvent> call;
	}

	static readonly Dictionary<Type, List<Listener>> _listeners = new Dictionary<Type, List<Listener>>();
	// Each queued event with the frame it was queued in.
	static readonly Queue<KeyValuePair<int, GameEvent>> _queue = new Queue<KeyValuePair<int, GameEvent>>();
	static EventPump _pump;

	public static void AddListener<T>(EventDelegate<T> del) where T : GameEvent
	{
		CheckPump();
		List<Listener> list;
		if (!_listeners.TryGetValue(typeof(T), out list))
		{
			list = new List<Listener>();
			_listeners.Add(typeof(T), list);
		}
		if (list.FindIndex(l => l.del.Equals(del)) < 0)
			list.Add(new Listener { del = del, call = e => del((T)e) });
	}

	public static void RemoveListener<T>(EventDelegate<T> del) where T : GameEvent
	{
		List<Listener> list;
		if (_listeners.TryGetValue(typeof(T), out list))
			list.RemoveAll(l => l.del.Equals(del));
	}

	public static void TriggerEvent(GameEvent e)
	{
		List<Listener> list;
		if (e == null || !_listeners.TryGetValue(e.GetType(), out list))
			return;

		foreach (Listener l in list.ToArray())
		{
			// Skip a listener that an earlier one removed.
			if (list.Contains(l))
				l.call(e);
		}
	}

	public static void QueueEvent<T>(T e) where T : GameEvent
	{
		CheckPump();
		_queue.Enqueue(new KeyValuePair<int, GameEvent>(Time.frameCount, e));
	}

	static void CheckPump()
	{
		if (_pump != null)
			return;

		_listeners.Clear();
		_queue.Clear();
		GameObject obj = new GameObject("EventManager");
		UnityEngine.Object.DontDestroyOnLoad(obj);
		_pump = obj.AddComponent<EventPump>();
	}

	class EventPump : MonoBehaviour
	{
		void Update()
		{
			while (_queue.Count > 0 && _queue.Peek().Key < Time.frameCount)
				TriggerEvent(_queue.Dequeue().Value);
		}
	}
}
