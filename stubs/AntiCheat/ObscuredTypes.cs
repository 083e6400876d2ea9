// Replacement for CodeStage Anti-Cheat Toolkit (ObscuredTypes): values held as they are, prefs over PlayerPrefs.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt
	{
		int value;
		ObscuredInt(int v) { value = v; }
		public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
		public static implicit operator int(ObscuredInt o) { return o.value; }
	}

	[Serializable]
	public struct ObscuredDouble
	{
		double value;
		ObscuredDouble(double v) { value = v; }
		public static implicit operator ObscuredDouble(double v) { return new ObscuredDouble(v); }
		public static implicit operator double(ObscuredDouble o) { return o.value; }
	}

	[Serializable]
	public sealed class ObscuredString
	{
		readonly string value;
		ObscuredString(string v) { value = v; }
		public static implicit operator ObscuredString(string v) { return v == null ? null : new ObscuredString(v); }
		public static implicit operator string(ObscuredString o) { return o == null ? null : o.value; }
	}

	public static class ObscuredPrefs
	{
		public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
		public static void Save() { PlayerPrefs.Save(); }
		public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
		public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
		public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static long GetLong(string key, long defaultValue = 0)
		{
			long v;
			return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
	}
}
