// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners)
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	[Serializable]
	public class UnityEvent
	{
		List<UnityAction> _calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { _calls.Add(call); }
		public void Invoke() { foreach (var c in _calls.ToArray()) c(); }
	}
}
