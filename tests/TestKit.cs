using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>A fresh game per test, run as the host runs it: the engine reset, a new temporary GAME_DATA_PATH,
/// the server stand-in on a free loopback port with GAME_SERVER pointing at it, the host's scene table.
/// Everything printed meanwhile is kept in Log. Use with `using var kit = new TestKit("Logo");`.</summary>
public sealed class TestKit : IDisposable
{
	static readonly TextWriter _stdout = Console.Out;
	readonly StringWriter _log = new StringWriter();
	public readonly string DataPath, ServerUrl;
	public readonly GameServer.Server Server;

	public TestKit(string scene = null)
	{
		Console.SetOut(_log);
		NewRun();
		DataPath = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(DataPath);
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
		Environment.SetEnvironmentVariable("GAME_OFFLINE", null);
		ServerUrl = FreeUrl();
		Environment.SetEnvironmentVariable("GAME_SERVER", ServerUrl);
		Server = GameServer.Server.Start(ServerUrl);
		Engine.SceneBuilder = SceneTable.Build;
		if (scene != null) Load(scene);
	}

	/// <summary>An http address on a loopback port that nothing listens on now.</summary>
	public static string FreeUrl()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return url;
	}

	// The engine reset; SlotDialog keeps its first instance in a static, as for one run of the game, so that goes too.
	static void NewRun()
	{
		Engine.Reset();
		typeof(SlotDialog).GetField("isInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>Everything printed since the kit was made (Debug lines, scene changes, send/show output).</summary>
	// Console.Out is the synchronized writer over _log; the server stand-in writes to it from its own thread.
	public string Log { get { lock (Console.Out) return _log.ToString(); } }
	public string Scene => SceneManager.GetActiveScene().name;
	/// <summary>The setting GAME_OFFLINE: no internet for Application.internetReachability.</summary>
	public bool Offline { set => Environment.SetEnvironmentVariable("GAME_OFFLINE", value ? "1" : null); }

	/// <summary>Loads the scene now, then runs one frame (Start).</summary>
	public void Load(string scene) { Engine.LoadScene(scene); Engine.Frame(); }
	/// <summary>A second start of the game on the same data and server: quit, reset, load.</summary>
	public void Restart(string scene) { Engine.Quit(); NewRun(); Load(scene); }
	public void Run(float seconds) => Engine.Run(seconds);
	public bool RunUntil(Func<bool> cond, float maxSeconds = 30f) => Engine.RunUntil(cond, maxSeconds);
	public bool RunUntilScene(string scene, float maxSeconds = 30f) => Engine.RunUntil(() => Scene == scene, maxSeconds);
	/// <summary>As the host's send command (then one frame); false when there was no receiver.</summary>
	public bool Send(string target, string method, string arg = null) { bool ok = Program.Send(target, method, arg); Engine.Frame(); return ok; }
	public string Show() => Program.Show();
	public T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
	public GameObject FindObject(string name) => GameObject.Find(name);

	public void Dispose()
	{
		Engine.Reset();
		Server.Stop();
		Console.SetOut(_stdout);
		try { Directory.Delete(DataPath, true); } catch (IOException) { }
	}
}
