// Stand-in for the Unity engine: Screen, SleepTimeout, Input, SystemInfo and JsonUtility
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed sizes here, unlike Unity, which reports the current screen or window size in
		/// pixels.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
	}

	public static class SystemInfo
	{
		public static string deviceModel => "PC";
		public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription + " 64bit";
		/// <summary>Stable for this machine and user.</summary>
		public static string deviceUniqueIdentifier =>
			Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
	}

	/// <summary>Like Unity: public fields and [SerializeField] fields, no properties.</summary>
	public static class JsonUtility
	{
		/// <summary>
		/// Nested class-typed fields are serialized here even without [Serializable], unlike
		/// Unity's JsonUtility, which skips them.
		/// </summary>
		class FieldsOnly : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t) =>
				t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(f => (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))).Cast<MemberInfo>().ToList();
			protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
			{
				var p = base.CreateProperty(m, ms); p.Readable = p.Writable = true; return p;
			}
		}
		static readonly JsonSerializerSettings _settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };
		public static string ToJson(object obj) =>
			obj == null ? string.Empty : JsonConvert.SerializeObject(obj, _settings);
		public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, _settings);
	}
}
