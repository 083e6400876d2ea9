// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string tag) => go.CompareTag(tag);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			go.SendMessage(methodName, value, options);
	}

	/// <summary>A component the engine drives: Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit.</summary>
	public class Behaviour : Component
	{
		bool _enabled = true;
		internal bool woke, began;

		public virtual bool enabled
		{
			get => _enabled;
			set { if (_enabled != value) { _enabled = value; Engine.Toggled(this); } }
		}
		public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}
}
