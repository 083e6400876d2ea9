using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>The scenes the code loads: for each, the objects the code finds and the components the scene holds.
/// One method per scene, each in host/Scenes/&lt;Scene&gt;.cs.</summary>
public static partial class SceneTable
{
	public static void Build(string scene)
	{
		Console.WriteLine("== scene " + scene);
		if (scene == "Logo") Logo();
		else if (scene == "PreScene") PreScene();
		else if (scene == "LoginBonus") LoginBonus();
		else if (scene == "MainMenu") MainMenu();
		else if (scene.StartsWith("GP_")) GamePlay(scene);
		else if (scene.StartsWith("BonusGame_")) BonusGame();
		else if (scene == "Developer") Developer();
		else Debug.LogError("Scene '" + scene + "' is not in the scene table");
	}

	/// <summary>A new active object, under parent when given.</summary>
	public static GameObject Make(string name, GameObject parent = null)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>Adds T to go, then Fill.</summary>
	public static T Add<T>(GameObject go) where T : Component => Fill(go.AddComponent<T>());

	/// <summary>A new object named name (under parent) holding T, filled.</summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component => Add<T>(Make(name, parent));

	/// <summary>A prefab (kept out of the scene, only for Instantiate) holding T, filled.</summary>
	public static T Prefab<T>(string name) where T : Component => Add<T>(Engine.Prefab(name));

	/// <summary>Gives the still-null serialized fields (public or [SerializeField]) of c's own classes what Unity's
	/// loading would: a GameObject, Transform or engine component field gets a blank child object named after the
	/// field (holding that component); another engine object (Sprite, AudioClip…) a blank instance; a string "";
	/// an array or List an empty one; a [Serializable] class a new instance. Fields typed as game scripts stay null.</summary>
	public static T Fill<T>(T c) where T : Component
	{
		for (var t = c.GetType(); t != null && !IsEngine(t); t = t.BaseType)
			foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && f.GetValue(c) == null)
					f.SetValue(c, Blank(f.FieldType, f.Name, c.gameObject));
		return c;
	}
	static bool IsEngine(Type t) => (t.Namespace ?? "").StartsWith("UnityEngine");
	static object Blank(Type t, string name, GameObject owner)
	{
		if (t == typeof(string)) return string.Empty;
		if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
		if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
		if (t == typeof(GameObject)) return Make(name, owner);
		if (typeof(Transform).IsAssignableFrom(t)) return Make(name, owner).transform;
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
		{
			if (!IsEngine(t) || t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(UnityEngine.Object)) return null;
			if (typeof(Component).IsAssignableFrom(t)) return Make(name, owner).AddComponent(t);
			var o = (UnityEngine.Object)Activator.CreateInstance(t);
			o.name = name;
			return o;
		}
		if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System") && t.GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(t);
		return null;
	}

	/// <summary>n blank children of parent named name0 … name{n-1}, as T (GameObject, Transform or an engine component).</summary>
	public static T[] Many<T>(GameObject parent, string name, int n) where T : UnityEngine.Object
	{
		var a = new T[n];
		for (int i = 0; i < n; i++) a[i] = (T)Blank(typeof(T), name + i, parent);
		return a;
	}

	/// <summary>Sets a field or property by name (private too, declared in a base class too).</summary>
	public static void Set(object target, string name, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
			var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (p != null && p.CanWrite) { p.SetValue(target, value); return; }
		}
		throw new MissingMemberException(target.GetType().Name, name);
	}

	/// <summary>Reads a field or property by name (private too, declared in a base class too).</summary>
	public static T Get<T>(object target, string name)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) return (T)f.GetValue(target);
			var p = t.GetProperty(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (p != null && p.CanRead) return (T)p.GetValue(target);
		}
		throw new MissingMemberException(target.GetType().Name, name);
	}
}
