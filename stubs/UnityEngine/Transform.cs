// Stand-in for the Unity engine: Transform and RectTransform (the hierarchy; positions add up the parents', no layout)
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Keeps the parent-child hierarchy. World position is the sum of the local positions up the
	/// chain and ignores the parents' rotation and scale, unlike Unity, which applies both.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => ReferenceEquals(_parent, null) ? localPosition : _parent.position + localPosition;
			set => localPosition = ReferenceEquals(_parent, null) ? value : value - _parent.position;
		}
		/// <summary>Rotation is kept local: no object of the game sits under a rotated parent.</summary>
		public Quaternion rotation { get => localRotation; set => localRotation = value; }
		public void Translate(float x, float y, float z) { localPosition += new Vector3(x, y, z); }

		public Transform parent { get => _parent; set => SetParent(value); }
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, _parent)) return;
			for (var p = parent; !ReferenceEquals(p, null); p = p._parent) if (p == this) return;
			var world = position;
			bool was = Engine.Active(go);
			_parent?.children.Remove(this);
			_parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays) position = world;
			Engine.Refresh(go, was);
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>The child at a path of names ("a/b"), active or not.</summary>
		public Transform Find(string path)
		{
			var t = this;
			foreach (var part in path.Split('/'))
			{
				var next = (Transform)null;
				foreach (var c in t.children) if (c.name == part) { next = c; break; }
				if ((t = next) == null) return null;
			}
			return t;
		}
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
	}
}
