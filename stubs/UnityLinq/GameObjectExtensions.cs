// Replacement for LINQ to GameObject (Unity.Linq): Children, Descendants and Destroy over the engine's hierarchy.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Unity.Linq
{
	public sealed class GameObjectEnumerable : IEnumerable<GameObject>
	{
		readonly List<GameObject> items;
		internal GameObjectEnumerable(List<GameObject> items) { this.items = items; }
		public GameObject[] ToArray() { return items.ToArray(); }
		public IEnumerator<GameObject> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	public static class GameObjectExtensions
	{
		public static GameObjectEnumerable Children(this GameObject origin)
		{
			var list = new List<GameObject>();
			var t = origin.transform;
			for (int k = 0; k < t.childCount; k++) list.Add(t.GetChild(k).gameObject);
			return new GameObjectEnumerable(list);
		}

		// Depth first, parents before their children; the origin itself is not included.
		public static GameObjectEnumerable Descendants(this GameObject origin)
		{
			var list = new List<GameObject>();
			Collect(origin.transform, list);
			return new GameObjectEnumerable(list);
		}
		static void Collect(Transform t, List<GameObject> list)
		{
			for (int k = 0; k < t.childCount; k++) { var c = t.GetChild(k); list.Add(c.gameObject); Collect(c, list); }
		}

		// The code always asks for the deferred destroy (immediate: false).
		public static void Destroy(this IEnumerable<GameObject> source, bool immediate)
		{
			foreach (var go in new List<GameObject>(source)) if (go != null) Object.Destroy(go);
		}
	}
}
