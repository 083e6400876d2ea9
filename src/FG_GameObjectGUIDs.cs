using System;
using UnityEngine;

/// <summary>
/// A component that stores a list of referenced objects and their Guids.
/// </summary>
public class FG_GameObjectGUIDs : MonoBehaviour
{
	[HideInInspector]
	public string[]           guids = new string[0];
	[HideInInspector]
	public UnityEngine.Object[] objects = new UnityEngine.Object[0];

	/// <summary>
	/// The shared flag is raised on construction as well as in the lifecycle callbacks below.
	/// </summary>
	FG_GameObjectGUIDs()
	{
		_dirty = true;
	}

	/// <summary>
	/// This is static, so every instance shares one flag. Nothing in this class ever clears it.
	/// </summary>
	[NonSerialized]
	public static bool _dirty = true;

	private void Awake()
	{
		_dirty = true;
	}

	private void OnDisable()
	{
		_dirty = true;
	}

	private void OnDestroy()
	{
		_dirty = true;
	}
}
