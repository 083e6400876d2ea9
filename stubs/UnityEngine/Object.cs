// Stand-in for the Unity engine: Object (fake null, Instantiate, Destroy, Find), ScriptableObject and TextAsset
using System;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int _lastId;
		internal int id = ++_lastId;
		internal bool destroyed;
		string _name = string.Empty;

		public virtual string name { get => _name; set => _name = value; }
		internal void NewId() { id = ++_lastId; destroyed = false; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Unity's "fake null": a destroyed object compares equal to null.
		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
		public override int GetHashCode() => id;

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) => Engine.Destroy(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type) =>
			Engine.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
	}

	public class ScriptableObject : Object { }

	public class TextAsset : Object
	{
		public string text { get; internal set; } = string.Empty;
	}
}
