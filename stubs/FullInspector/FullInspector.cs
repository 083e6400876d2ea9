// Replacement for Full Inspector: the behaviour base class and the inspector attributes, which only shape the editor.
using System;
using UnityEngine;

namespace FullInspector
{
	public abstract class BaseSerializer { }
	public class FullSerializerSerializer : BaseSerializer { }
	public abstract class BaseBehavior<TSerializer> : MonoBehaviour where TSerializer : BaseSerializer { }

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class InspectorButtonAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class InspectorCollectionShowItemDropdownAttribute : Attribute { }
}
