using UnityEngine;
using Xunit;

// EventManager delivery through BonusGameBeginDialog, which listens for its animation's DialogEvent
// from Start and stops listening in OnDestroy.
public class EventManagerTests
{
	int _closed;

	BonusGameBeginDialog NewDialog()
	{
		var dialog = SceneTable.Add<BonusGameBeginDialog>("BonusGameBeginDialog");
		dialog.OnExitDialog += () => _closed++;
		dialog.ShowDialog();
		return dialog;
	}

	static Ev.Animation.DialogEvent Close() => new Ev.Animation.DialogEvent("begin_bonus_close");

	[Fact]
	public void QueuedEventReachesEveryListenerOnALaterFrame()
	{
		using var kit = new TestKit();
		var a = NewDialog();
		var b = NewDialog();
		kit.Run(0.1f);
		EventManager.QueueEvent(Close());
		Assert.Equal(0, _closed);
		Engine.Frame();
		Assert.Equal(2, _closed);
		Assert.True(a == null && b == null);
	}

	[Fact]
	public void TriggeredEventArrivesAtOnceAndOnlyForItsOwnTypeAndMessage()
	{
		using var kit = new TestKit();
		var a = NewDialog();
		kit.Run(0.1f);
		EventManager.TriggerEvent(new Ev.Animation.DialogEvent("begin_freespin_close"));
		EventManager.TriggerEvent(new Ev.ServerAds.FailedEvent("begin_bonus_close"));
		Assert.Equal(0, _closed);
		EventManager.TriggerEvent(Close());
		Assert.Equal(1, _closed);
	}

	[Fact]
	public void RemovedListenerGetsNothingMore()
	{
		using var kit = new TestKit();
		NewDialog();
		kit.Run(0.1f);
		EventManager.QueueEvent(Close());
		Engine.Frame();
		Assert.Equal(1, _closed);
		var later = NewDialog();
		EventManager.TriggerEvent(Close());
		EventManager.QueueEvent<Ev.Animation.DialogEvent>(Close());
		kit.Run(0.1f);
		// Only the new dialog, added after its Start, closed on the queued event (typed as its class).
		Assert.Equal(2, _closed);
		Assert.True(later == null);
	}
}
