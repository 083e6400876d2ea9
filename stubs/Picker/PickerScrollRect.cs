// Replacement for the Picker plug-in: the snapping scroll view, reduced to its item-selected event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Picker
{
	public class PickerScrollRect : MonoBehaviour
	{
		[Serializable]
		public class SelectItemEvent
		{
			readonly List<Action<GameObject>> listeners = new List<Action<GameObject>>();
			public void AddListener(Action<GameObject> call) { listeners.Add(call); }
			public void Invoke(GameObject item) { foreach (var l in listeners.ToArray()) l(item); }
		}

		// Raised with the item the view settles on.
		public SelectItemEvent onSelectItem = new SelectItemEvent();
	}
}
