using Xunit;
public class SpinTmpAll
{
	[Theory]
	[InlineData("GP_Spacewars")] [InlineData("GP_Crazydrive")] [InlineData("GP_Safari")] [InlineData("GP_Mystique")]
	[InlineData("GP_Mafia")] [InlineData("GP_Western")] [InlineData("GP_Ninja")] [InlineData("GP_Undead")]
	public void Each(string scene)
	{
		using var kit = new TestKit();
		typeof(SlotDialog).GetField("isInitialized", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
		Flows.GuestToMainMenu(kit);
		kit.Load(scene);
		kit.Run(0.5f);
		kit.Send("LowwerBarCtrl", "OnClickLineDown");
		try { for (int i = 1; i < 3; i++) { GamePlayFlow.FixSpins(kit, (SlotRand.PayoutType)i, 3); GamePlayFlow.Spin(kit); } }
		finally { System.IO.File.WriteAllText("/tmp/spin/" + scene + ".txt", kit.Log); }
		Assert.DoesNotContain("Exception", kit.Log);
	}
}
