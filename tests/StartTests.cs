using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheDailyGiftThenTheLobbyWithABanner()
	{
		Game.Start();
		Assert.NotNull(Game.Open<SceneDailyGifts>());
		Assert.Contains("banner 320x50 shown", Game.Output.ToString());
		Game.Do("tap SceneDailyGifts.m_btn_good", "tap SceneDailyGifts.m_btn_ok");
		Assert.NotNull(Game.Open<SceneLobby>());
	}
}
