using UnityEngine;

/// <summary>
/// Reads of JSONObject fields that never throw: a missing or null field gives the default (with a
/// warning when asked), a number is read as text and a numeric string as a number.
/// </summary>
public static class JSONObjectExtensions
{
	public static JSONObject Create(string key, string value)
	{
		JSONObject json = new JSONObject();
		json.AddField(key, value);
		return json;
	}

	public static string SafeString(this JSONObject json, string key, string defaultValue = "", bool logWarning = true)
	{
		JSONObject field = GetSafeField(json, key, logWarning);
		if (field == null)
			return defaultValue;
		return field.IsString ? field.str : field.ToString();
	}

	public static int SafeInt(this JSONObject json, string key, int defaultValue = 0, bool logWarning = true)
	{
		JSONObject field = GetSafeField(json, key, logWarning);
		if (field == null)
			return defaultValue;
		if (field.IsString)
		{
			int v;
			return int.TryParse(field.str, out v) ? v : defaultValue;
		}
		return (int)field.n;
	}

	public static string[] ToStringArray(this JSONObject json)
	{
		string[] array = new string[json.list.Count];
		for (int i = 0; i < array.Length; i++)
			array[i] = json.list[i].IsString ? json.list[i].str : json.list[i].ToString();
		return array;
	}

	public static long[] ToIntArray(this JSONObject json)
	{
		long[] array = new long[json.list.Count];
		for (int i = 0; i < array.Length; i++)
			array[i] = json.list[i].IsString ? long.Parse(json.list[i].str) : json.list[i].i;
		return array;
	}

	static JSONObject GetSafeField(JSONObject json, string key, bool logWarning)
	{
		if (json == null || !json.HasField(key) || json[key] == null || json[key].IsNull)
		{
			if (logWarning)
				Debug.LogWarning("JSONObject: no value for \"" + key + "\"");
			return null;
		}
		return json[key];
	}
}
