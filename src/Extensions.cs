/*
 * Single-expression extension helpers for bool, Dictionary, sequences, Color, Vector3 and
 * GameObject, with no shared state.
 */
using System.Collections.Generic;
using UnityEngine;

public static class BoolExtensions
{
	public static int ToInt(this bool b)
	{
		return b ? 1 : 0;
	}
}

public static class DictionaryExtensions
{
	public static void AddOrReplace<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
	{
		// The indexer adds a missing key and overwrites an existing one, so a duplicate key never
		// throws as Add would.
		dict[key] = value;
	}
}

public static class EnumerableExtensions
{
	/// <summary>
	/// The items joined by separator between begin and end, e.g. "[a, b]".
	/// </summary>
	public static string ToStringPretty<T>(this IEnumerable<T> items, string separator = ", ", string begin = "[", string end = "]")
	{
		return begin + string.Join(separator, items) + end;
	}
}

public static class ColorExtensions
{
	public static Color WithAlpha(this Color color, float alpha)
	{
		// Color is a struct passed by value, so only the returned copy gets the new alpha.
		color.a = alpha;
		return color;
	}
}

public static class Vector3Extensions
{
	public static float DistanceTo(this Vector3 from, Vector3 to)
	{
		return (from - to).magnitude;
	}
}

public static class GameObjectExtensions
{
	public static bool IsActive(this GameObject go)
	{
		return go.activeSelf;
	}
}
