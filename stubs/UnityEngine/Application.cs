// Stand-in for the Unity engine: Application, Debug, PlayerPrefs and Resources
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage { English }

	public static class Application
	{
		/// <summary>The setting GAME_DATA_PATH (default ./gamedata), made if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				var p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
				p = Path.GetFullPath(string.IsNullOrEmpty(p) ? "gamedata" : p);
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		/// <summary>
		/// These are fixed values here, whereas Unity reports the running platform, the device's
		/// language and the version set for the build.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string version => "1.0";
		/// <summary>NotReachable when the setting GAME_OFFLINE is "1".</summary>
		public static NetworkReachability internetReachability =>
			Environment.GetEnvironmentVariable("GAME_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) => SceneManager.LoadScene(name);
		/// <summary>
		/// Only prints the address, whereas Unity opens it in the device's browser or in the app
		/// registered for it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	/// <summary>Each call prints one line on standard output.</summary>
	public static class Debug
	{
		/// <summary>
		/// Always true here, whereas Unity gives true only in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => true;
		public static void Log(object message) => Print("", message);
		public static void LogWarning(object message) => Print("Warning: ", message);
		public static void LogError(object message) => Print("Error: ", message);
		public static void LogException(Exception e) =>
			Print("Exception: ", e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n')[0].Trim());
		static void Print(string kind, object message) =>
			Console.WriteLine(kind + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", "\\n"));
	}

	/// <summary>Kept in PlayerPrefs.json under persistentDataPath, written by Save (and on quit).</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _prefs;
		static string _file;

		static Dictionary<string, string> Prefs
		{
			get
			{
				var file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (_prefs == null || file != _file)
				{
					_file = file;
					_prefs = File.Exists(file) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
				}
				return _prefs;
			}
		}
		public static int GetInt(string key, int defaultValue) =>
			Prefs.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) =>
			Prefs.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;
		public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { Prefs[key] = value; }
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void Save()
		{
			if (_prefs != null) File.WriteAllText(_file, JsonConvert.SerializeObject(_prefs));
		}
		internal static void Forget() { _prefs = null; }
	}

	/// <summary>TextAssets from the Resources folder beside the program (src/Resources); anything else is a blank
	/// placeholder: a prefab for GameObject, a new instance for Sprite, AudioClip, Texture…</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			var key = systemTypeInstance.FullName + ":" + path;
			if (_loaded.TryGetValue(key, out var o) && o != null) return o;
			o = Make(path, systemTypeInstance);
			if (o != null) _loaded[key] = o;
			return o;
		}
		static Object Make(string path, Type type)
		{
			var name = Path.GetFileName(path);
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").OrderBy(f => f.Length).FirstOrDefault() : null;
			if (type.IsAssignableFrom(typeof(TextAsset)))
				return file == null ? null : new TextAsset { name = name, text = File.ReadAllText(file) };
			if (type == typeof(GameObject)) return Engine.Prefab(name);
			// For a path with no asset, Unity's Resources.Load gives null; here only text assets,
			// abstract types and components give null, and any other type gets a new blank
			// instance.
			if (type.IsAbstract || typeof(Component).IsAssignableFrom(type)) return null;
			var x = (Object)Activator.CreateInstance(type);
			x.name = name;
			return x;
		}
		internal static void Forget() { _loaded.Clear(); }
	}
}
