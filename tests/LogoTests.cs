/*
 * The Logo scene stays up past 4.5 seconds, then loads PreScene within the next second, and its
 * controller is gone.
 */
using Xunit;

public class LogoTests
{
	[Fact]
	public void LogoFadesInThenLoadsPreScene()
	{
		using var kit = new TestKit("Logo");
		Assert.Equal("Logo", kit.Scene);
		kit.Run(4.5f);
		Assert.Equal("Logo", kit.Scene);
		kit.Run(1f);
		Assert.Contains("OnCompleteAnimateLogo", kit.Log);
		Assert.Equal("PreScene", kit.Scene);
		Assert.Null(kit.Find<LogoSceneCtrl>());
	}
}
