// Replacement for Full Inspector: the behaviour base class and the inspector attributes, which only shape the editor.
using System;
using UnityEngine;

namespace FullInspector
{
	public class FullSerializerSerializer { }
	public abstract class BaseBehavior<TSerializer> : MonoBehaviour { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class InspectorButtonAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class InspectorCollectionShowItemDropdownAttribute : Attribute { }
}
