using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Does Unity's part: starts the server stand-in, loads the first scene, then runs frames and reads
/// commands from standard input: send &lt;Component-or-object&gt; &lt;method&gt; [arg], wait &lt;seconds&gt;, show, quit.</summary>
public static class Program
{
	const string kServer = "http://127.0.0.1:5080";

	public static void Main(string[] args)
	{
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_PATH")))
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.GetFullPath("gamedata"));
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
			Environment.SetEnvironmentVariable("GAME_SERVER", kServer);
		GameServer.Server server = null;
		string url = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.IsLoopback)
		{
			try { server = GameServer.Server.Start(url); }
			catch (Exception e) { Console.WriteLine("server stand-in not started: " + e.Message); }
		}
		Engine.SceneBuilder = SceneTable.Build;
		Engine.LoadScene(args.Length > 0 ? args[0] : "Logo");
		Engine.Frame();
		for (string line; (line = Console.ReadLine()) != null && Command(line); ) Engine.Frame();
		Engine.Quit();
		server?.Stop();
	}

	static bool Command(string line)
	{
		var p = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		if (p.Length == 0) return true;
		if (p[0] == "quit") return false;
		if (p[0] == "show") Console.Write(Show());
		else if (p[0] == "wait" && p.Length > 1 && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) Engine.Run(seconds);
		else if (p[0] == "send" && p.Length > 2) Send(p[1], p[2], p.Length > 3 ? p[3] : null);
		else Console.WriteLine("commands: send <Component-or-object> <method> [arg] | wait <seconds> | show | quit");
		return true;
	}

	/// <summary>Calls method (private too) on the active component whose class is named target, else on every
	/// script of the active object named target; arg is converted to the parameter type.</summary>
	public static bool Send(string target, string method, string arg)
	{
		var to = UnityEngine.Object.FindObjectsOfType<Component>().FirstOrDefault(c => c.GetType().Name == target) ?? (UnityEngine.Object)GameObject.Find(target);
		if (to == null) Console.WriteLine("send: nothing active is named " + target);
		else if (!Engine.Send(to, method, arg)) Console.WriteLine("send: " + target + " has no method " + method);
		else return true;
		return false;
	}

	/// <summary>The active scene, then each active object: its path, its components and its Text.</summary>
	public static string Show()
	{
		var s = new StringBuilder();
		s.AppendFormat(CultureInfo.InvariantCulture, "scene {0} at {1:0.00}s\n", SceneManager.GetActiveScene().name, Time.realtimeSinceStartup);
		foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
		{
			s.Append("  ").Append(PathOf(g.transform)).Append(" [");
			s.Append(string.Join(",", g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name))).Append(']');
			var button = g.GetComponent<UnityEngine.UI.Selectable>();
			if (button != null && !button.interactable) s.Append(" (not interactable)");
			foreach (var a in g.GetComponents<AudioSource>().Where(a => a.isPlaying && a.clip != null))
				s.AppendFormat(CultureInfo.InvariantCulture, " (plays {0} at volume {1})", a.clip.name, a.volume);
			var text = g.GetComponent<UnityEngine.UI.Text>();
			if (text != null && text.text.Length > 0) s.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
			s.Append('\n');
		}
		return s.ToString();
	}
	static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
}
