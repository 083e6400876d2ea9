public static partial class SceneTable
{
	// NLog lines reach the output only through NLog.Unity.DebugLogAppender, so the first scene holds one, kept across
	// scenes by the project's BehaviourDontDestroyOnLoad, and the NLogProfileManager (kept by its Singleton) with the
	// profile named in nlog_profiles; `send NLogProfileManager SetActiveProfile <name>` switches it. GALMEZA.Log needs
	// nothing here: its LogProfileManager adds its own appender when something logs before its profiles have loaded.
	static void Logging()
	{
		var go = Make("DebugLogAppender");
		go.AddComponent<NLog.Unity.DebugLogAppender>();
		go.AddComponent<BehaviourDontDestroyOnLoad>();
		Set(Add<NLogProfileManager>("NLogProfileManager"), "_activeProfileName", "default");
	}
}
