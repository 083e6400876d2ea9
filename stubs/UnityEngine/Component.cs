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
		public bool CompareTag(string tag) => go.tag == tag;
		public T GetComponent<T>() => go.GetComponent<T>();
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
