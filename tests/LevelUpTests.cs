using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level reached at the end of a spin shows SlotLevelUpDialog (it closes itself after two seconds), then,
// when the level unlocks a world, UnlockNewGameDialog; the bet cap follows the new level.
public class LevelUpTests
{
	static SlotUserData User => GamePlayFlow.User;
	static string UpperBar(string text) => SceneTable.Get<Text>(Object.FindObjectOfType<SlotMachineUpperBarButtonController>(), text).text;

	[Fact]
	public void LevelUpRaisesTheBetCapAndUnlocksTheNextWorld()
	{
		using var kit = new TestKit();
		GamePlayFlow.Enter(kit);
		kit.Send("LowwerBarCtrl", "OnClickLineDown");
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		GamePlayFlow.FixSpins(kit, SlotRand.PayoutType.NO_PAYOUT);
		Assert.Equal(100, Singleton<SlotUserManager>.Instance.GetSlotTotalBet());
		GamePlayFlow.Spin(kit);
		Assert.Equal(100, User.slotExp);
		Assert.Equal(1, User.slotLevel);
		Assert.Null(kit.Find<SlotLevelUpDialog>());

		// Level 2 at 200 experience unlocks nothing: its dialog alone, gone two seconds later.
		int sent = GamePlayFlow.Sent(kit);
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<SlotLevelUpDialog>() != null, 10));
		Assert.Equal("2", SceneTable.Get<Text>(kit.Find<SlotLevelUpDialog>(), "levelText").text);
		kit.Run(1.8f);
		Assert.NotNull(kit.Find<SlotLevelUpDialog>());
		Assert.True(GamePlayFlow.RunUntilSent(kit, sent));
		Assert.Null(kit.Find<SlotLevelUpDialog>());
		Assert.Null(kit.Find<UnlockNewGameDialog>());
		Assert.Equal("2", UpperBar("_levelText"));
		Assert.Equal("0.00/400.00", UpperBar("_expText"));
		// Level 1 capped the bet at 5; level 2's cap is 8.
		kit.Send("LowwerBarCtrl", "OnClickBetUp");
		Assert.Equal(8, Singleton<SlotUserManager>.Instance.GetSlotBet());

		GamePlayFlow.Spin(kit);
		GamePlayFlow.Spin(kit);
		Assert.Equal(520, User.slotExp);
		Assert.False(User.isUnlockWorld.GetValueOrDefault(1));

		// Level 3 at 600 unlocks burnout: the unlock dialog follows the level-up dialog and holds the chain until closed.
		sent = GamePlayFlow.Sent(kit);
		GamePlayFlow.Press(kit);
		Assert.True(kit.RunUntil(() => kit.Find<UnlockNewGameDialog>() != null, 10));
		Assert.Null(kit.Find<SlotLevelUpDialog>());
		Assert.Contains("UnlockNewGameDialog(Clone)/sceneNameText [Text] \"CRAZYDRIVE\"", kit.Show());
		Assert.True(User.isUnlockWorld[1]);
		kit.Run(3);
		Assert.Equal(sent, GamePlayFlow.Sent(kit));
		kit.Send("UnlockNewGameDialog(Clone)", "OnAnimation_OnClose");
		Assert.True(GamePlayFlow.RunUntilSent(kit, sent));
		Assert.Null(kit.Find<UnlockNewGameDialog>());
		Assert.Equal(3, User.slotLevel);
	}
}
