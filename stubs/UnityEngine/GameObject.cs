// Stand-in for the Unity engine: GameObject (components, activation, Find)
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, prefab, keep;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, unlike Unity, where new GameObject() gets a
			// plain Transform.
			transform = new RectTransform { go = this };
			comps.Add(transform);
			Engine.Register(this);
		}

		public Transform transform { get; internal set; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (ReferenceEquals(transform._parent, null) || transform._parent.go.activeInHierarchy);
		public void SetActive(bool value) => Engine.SetActive(this, value);
		/// <summary>Calls the method on every script of this object; none having it is an error, as in Unity.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// Inactive objects receive the call here too, unlike Unity, which sends no messages to
			// inactive objects.
			if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType) => Engine.Add(this, componentType);
		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default(T); }
		public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> list, bool includeInactive)
		{
			list.AddRange(g.comps.OfType<T>());
			foreach (var c in g.transform.children) if (includeInactive || c.go.active) Collect(c.go, list, includeInactive);
		}

		/// <summary>The first active object with this name.</summary>
		public static GameObject Find(string name) => Engine.Live.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
	}
}
