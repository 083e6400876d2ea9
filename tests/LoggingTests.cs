/*
 * Drives the Developer and Logo scenes through TestKit and checks what reaches kit.Log: the
 * Developer scene's components and dialog transition, switching profiles in both logging stacks,
 * and a logger with no handler. Each test makes its own kit in a using block, so engine state ends
 * with the test. Count counts literal occurrences of a text in the log.
 */
using System.Text.RegularExpressions;
using GALMEZA.Log;
using UnityEngine;
using Xunit;

// The two log stacks with their profiles, and the developer scene (its Json.NET resolver lines among them).
public class LoggingTests
{
	/// <summary>
	/// The text is escaped before it is used as a pattern: "[TestLogger]" would otherwise be read
	/// as a character class, match single letters and inflate the count.
	/// </summary>
	static int Count(string log, string s) => Regex.Matches(log, Regex.Escape(s)).Count;

	[Fact]
	public void DeveloperSceneRunsEachComponent()
	{
		using var kit = new TestKit("Developer");
		kit.Run(1.5f);
		Assert.Contains("[Trace][TestLogger] Trace:0", kit.Log);
		Assert.Contains("[Trace][Log] SnakeCasePropertyNamesContractResolver:{\"this_is_name\":\"name\",\"this_is_the_number\":111,\"this_is_underscore\":9}", kit.Log);
		Assert.Contains("(MisMatch + SnakeCasePropertyNamesContractResolver):[TestObj: thisIsName=name, thisIsTheNumber=111, this_is_underscore=9]", kit.Log);
		Assert.Contains("GameVersion/_labelVersion [Text] \"v1.0.0.0\"", kit.Show());
		// Exactly two syncgameplay replies are expected in the first 1.5 seconds, so an extra or
		// missing request fails the test.
		Assert.Equal(2, Count(kit.Log, "[server] syncgameplay -> 2000"));

		var dialog = kit.FindObject("Dialog").transform;
		kit.Send("Test_DialogTransition", "OnClicked_MoveIn");
		// Right after MoveIn the dialog is still below its rest position (y under -100), and half
		// a second of frames later it is at zero, so the move runs over frames.
		Assert.True(dialog.localPosition.y < -100);
		kit.Run(0.5f);
		Assert.Equal(Vector3.zero, dialog.localPosition);
		kit.Send("Test_DialogTransition", "OnClicked_MoveOut");
		kit.Run(0.5f);
		// After MoveOut the check is on the world position, -200, not the local one.
		Assert.Equal(-200f, dialog.position.y);

		// Six seconds in all are run before the controller's blue debug line is looked for.
		kit.Run(3.5f);
		Assert.Contains("<color=blue>[Debug][Controller] {", kit.Log);
	}

	[Fact]
	public void DialogTransitionFromAboveStartsOverTheScreenAndEachMoveInFinishesOnce()
	{
		using var kit = new TestKit("Developer");
		var move = kit.Find<GALMEZA.Dialog.DialogMoveTransition>();
		// moveInType is set through SceneTable before MoveIn, so the start is 200 above the
		// screen's top edge, as the next assert checks.
		SceneTable.Set(move, "moveInType", GALMEZA.Dialog.DialogMoveTransition.MoveInType.FromScreenUpperCenter);
		var dialog = kit.FindObject("Dialog").transform;
		// Records the order in which the MoveIn callbacks fire.
		var done = new System.Collections.Generic.List<int>();
		move.MoveIn(() => done.Add(1));
		Assert.Equal(Screen.height + 200f, dialog.position.y);
		kit.Run(0.1f);
		// A second move-in while the first runs: the first finishes at once, the second when its tween ends.
		move.MoveIn(() => done.Add(2));
		Assert.Equal(new[] { 1 }, done);
		kit.Run(0.5f);
		Assert.Equal(new[] { 1, 2 }, done);
		Assert.Equal(Vector3.zero, dialog.localPosition);
	}

	[Fact]
	public void LogProfileSwitchSilencesTestLoggerUntilSwitchedBack()
	{
		using var kit = new TestKit("Developer");
		kit.Run(0.5f);
		kit.Send("LogProfileManager", "SwitchProfile", "IgnoreTestLogger");
		// The count is taken after the switch, so lines logged before it don't matter.
		int lines = Count(kit.Log, "[TestLogger]");
		kit.Run(2f);
		Assert.Equal(lines, Count(kit.Log, "[TestLogger]"));
		// Other loggers still print under IgnoreTestLogger; only TestLogger is silenced.
		GALMEZA.Log.Log.Trace("still here");
		Assert.Contains("[Trace][Log] still here", kit.Log);

		kit.Send("LogProfileManager", "SwitchProfile", "Default");
		kit.Run(1f);
		// Back on Default, one second of frames adds exactly four TestLogger lines.
		Assert.Equal(lines + 4, Count(kit.Log, "[TestLogger]"));
	}

	[Fact]
	public void NLogProfileIgnoresItsClassOnly()
	{
		using var kit = new TestKit("Logo");
		var server = NLog.LoggerFactory.GetLogger("ServerConnect");
		// This logger is created at Info, so its Debug call below is dropped by its level, not by
		// a profile.
		var other = NLog.LoggerFactory.GetLogger("PreSceneCtrl", NLog.LogLevel.Info);
		kit.Send("NLogProfileManager", "SetActiveProfile", "ignore_ServerConnect");
		// An unknown profile name comes after ignore_ServerConnect, and ServerConnect is still
		// expected to stay silent afterwards.
		kit.Send("NLogProfileManager", "SetActiveProfile", "no_such_profile");
		server.Info("one");
		other.Info("two");
		other.Debug("below its level");
		Assert.DoesNotContain("one", kit.Log);
		Assert.Contains("[Info][PreSceneCtrl] two", kit.Log);
		Assert.DoesNotContain("below its level", kit.Log);

		kit.Send("NLogProfileManager", "SetActiveProfile", "default");
		server.Info("three");
		Assert.Contains("[Info][ServerConnect] three", kit.Log);
	}

	[Fact]
	public void LoggerWithNoHandlerDropsTheLine()
	{
		using var kit = new TestKit();
		// A Logger made directly, with no handler attached, is expected to write nothing to the
		// log.
		new Logger("Unheard").Info("nobody listens");
		Assert.DoesNotContain("nobody listens", kit.Log);
	}

	[Fact]
	public void LogProfileManagerLoadsItsResourceProfiles()
	{
		using var kit = new TestKit();
		var manager = LogProfileManager.Instance;
		// Before any frame the manager holds DefaultProfile. A tenth of a second later it is
		// Inited and holds a different instance that is also named Default.
		Assert.Same(LogProfile.DefaultProfile(), manager.activeProfile);
		kit.Run(0.1f);
		Assert.Equal(LogProfileManager.InitState.Inited, manager.initState);
		Assert.NotSame(LogProfile.DefaultProfile(), manager.activeProfile);
		Assert.Equal("Default", manager.activeProfile.name);
	}
}
