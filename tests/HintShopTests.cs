using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class HintShopTests
{
	// theme 101 stage 1 past its tutorial (the tutorial has its own test)
	static SceneInGame Play()
	{
		Game.StartInLobby();
		Game.PlayStage(101, 1);
		return Game.Open<SceneInGame>();
	}

	static Transform[] Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();

	static GameBlock[] ShownHints(SceneInGame scene) => Children(scene.m_transHintBlock).Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<GameBlock>()).ToArray();

	static void Paid(params string[] lines)
	{
		try
		{
			StandardPurchasingModule.StandInPaid = true;
			Game.Do(lines);
		}
		finally
		{
			StandardPurchasingModule.StandInPaid = false;
		}
	}

	[Fact]
	public void ALockedThemeOpensByStarsWithEnough()
	{
		Game.StartInLobby();
		Game.Data.AddStar(3 - Game.Data.star);
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem#1.m_btnTheme");
		ThemeData summer = Game.Data.stage.m_selectThemeData;
		Assert.Equal(3, summer.themeInfo.requiredStar);

		Game.Do("tap PopupQuestionOpenTheme.m_btnYes");
		Assert.Equal(0, Game.Data.star);
		Assert.True(summer.saveData.isOpen && summer.stages[0].stageSaveData.isOpen && !summer.stages[1].stageSaveData.isOpen);
		Assert.Equal("<color=#3BF468FF>Summer</color> is open!", Game.Open<PopupOpenTheme>().m_textExplain.text);
		Assert.False(Program.Active<ThemeListItem>().ElementAt(1).m_objLock.activeSelf);
		Game.Do("tap PopupOpenTheme.m_btnOK", "tap ThemeListItem#1.m_btnTheme");
		Assert.NotNull(Game.Open<SceneStage>());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TooFewStarsUnlockBuysTheThemeOnlyWhenPaid(bool paid)
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem#1.m_btnTheme");
		Assert.Equal("You need <color=#FAACF7FF>3</color> more stars.", Game.Open<PopupMoreStarTheme>().m_textExplainBottom.text);
		int stars = Game.Data.star;
		if (paid)
			Paid("tap PopupMoreStarTheme.m_btnUnlock", "wait 1");
		else
			Game.Do("tap PopupMoreStarTheme.m_btnUnlock", "wait 1");

		ThemeData summer = Game.Data.stage.GetThemeDataByIndex(102);
		Assert.Contains("billing: com.example.blockpuzzle.theme102 " + (paid ? "paid" : "unpaid"), Game.Output.ToString());
		Assert.Equal(paid, summer.saveData.isOpen && summer.stages[0].stageSaveData.isOpen);
		Assert.Equal(paid, Game.Open<PopupOpenTheme>() != null);
		Assert.Equal(paid ? null : "Purchase failed. (PaymentDeclined)", Game.Open<PopupCommonNotice>()?.m_textNotice.text);
		Assert.Equal(stars, Game.Data.star);
	}

	[Fact]
	public void AHintFliesToItsBlockAndShowsItThenNoHintsOpenTheShop()
	{
		SceneInGame scene = Play();
		Game.Data.SetHint(2);
		Program.Execute("tap SceneInGame.m_btnHint");
		Assert.Equal(1, Game.Data.hint);
		Assert.Equal("1", scene.m_textHintCount.text);
		Transform item = Children(scene.m_transSelectBlock).Single(t => t.name == "HintItem(Clone)");
		Vector3 halfway = item.localPosition;
		Assert.Empty(ShownHints(scene));
		Game.Do("wait 1");
		GameBlock block = ShownHints(scene).Single();
		Vector3 to = new Vector3(block.GetblockData.putX * 72, block.GetblockData.putY * 76, 0f);
		Vector3 at = block.transform.position - scene.m_transSelectBlock.position; // the board's origin
		Assert.Equal((to.x, to.y), (at.x, at.y));
		// on the curve from 538,-410 over a control point at to.x or 538, half way up: y gives the time t
		float t = (halfway.y + 410) / (to.y + 410);
		Assert.InRange(t, 0.4f, 0.6f);
		Assert.Contains(new[] { to.x, 538f }, c => Math.Abs((1 - t) * (1 - t) * 538 + 2 * t * (1 - t) * c + t * t * to.x - halfway.x) < 0.5f);
		Assert.Contains(item, Children(GameManager.Instance.m_hintEffect.m_trans_hide));
		Assert.Contains("sound: Sounds/Effect/HINT_USE", Game.Output.ToString());

		Game.Do("tap SceneInGame.m_btnHint", "wait 2");
		Assert.Equal(0, Game.Data.hint);
		Assert.Equal(2, ShownHints(scene).Length);
		Assert.Equal("9:57", scene.m_textHintCount.text);
		Game.Do("tap SceneInGame.m_btnHint");
		Assert.NotNull(Game.Open<SceneShop>());
	}

	[Fact]
	public void ViewAllShowsEveryRemainingBlockWithAFiveToOneCountDown()
	{
		SceneInGame scene = Play();
		Game.Data.SetAllHint(1);
		Program.Execute("tap SceneInGame.m_btnViewAll");
		Assert.Equal(0, Game.Data.allHint);
		Assert.Equal("10:00", scene.m_textViewAllTime.text);
		Assert.Equal(2, ShownHints(scene).Length);
		string counts = "";
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(INGAME_STATE.ALL_HINT_EFFECT, Game.Data.ingame.gameState);
			counts += Game.Open<PopupCountAllHint>().m_imgNum.sprite.name[^2];
			Game.Do("wait 0");
		}
		Assert.Equal("43210", counts); // m_arraySpriteNum[4] is 5 ... [0] is 1
		Assert.Null(Game.Open<PopupCountAllHint>());
		Assert.Empty(ShownHints(scene));
		Assert.Equal(INGAME_STATE.PLAYING, Game.Data.ingame.gameState);
		Assert.Equal("9:55", scene.m_textViewAllTime.text);
	}

	[Fact]
	public void RefillsStartAtZeroOnlyCountDownAndGiveOne()
	{
		SceneInGame scene = Play();
		Game.Data.SetHint(1);
		Game.Data.SetAllHint(1);
		Game.Do("tap SceneInGame.m_btnHint", "wait 298");
		Assert.Equal((0, 1), (Game.Data.hint, Game.Data.allHint));
		Assert.StartsWith("5:0", scene.m_textHintCount.text);
		Game.Do("tap SceneInGame.m_btnViewAll", "wait 290");
		Assert.Equal((0, 0), (Game.Data.hint, Game.Data.allHint));
		Game.Do("wait 10");
		Assert.Equal((1, 0), (Game.Data.hint, Game.Data.allHint));
		Assert.Equal("1", scene.m_textHintCount.text);
		Assert.Matches("^4:5[0-9]$", scene.m_textViewAllTime.text);
		Game.Do("wait 300");
		Assert.Equal((1, 1), (Game.Data.hint, Game.Data.allHint));
	}

	[Fact]
	public void WatchingAnAdInGameGivesThreeHints()
	{
		SceneInGame scene = Play();
		int hints = Game.Data.hint;
		Game.Do("tap SceneInGame.m_btnViewAd");
		Assert.Contains("ad: applovin rewarded", Game.Output.ToString());
		Assert.Equal(hints + 3, Game.Data.hint);
		Assert.Equal((hints + 3).ToString(), scene.m_textHintCount.text);
		Assert.Equal("You got 3 hints!", Game.Open<PopupShowADReward>().m_textExplain.text);
	}

	[Fact]
	public void BackInGamePausesToContinueOrExitToTheStageList()
	{
		Play();
		Game.Do("key Escape", "tap PopupPause.m_btnContinue");
		Assert.Null(Game.Open<PopupPause>());
		Assert.Equal(INGAME_STATE.PLAYING, Game.Data.ingame.gameState);
		Game.Do("tap SceneInGame.m_btnBack", "tap PopupPause.m_btnExit", "wait 1");
		Assert.Null(Game.Open<PopupPause>());
		Assert.Null(Game.Open<SceneInGame>());
		Assert.NotNull(Game.Open<SceneStage>());
		Assert.Equal(INGAME_STATE.NONE, Game.Data.ingame.gameState);
	}

	[Fact]
	public void BackInADailyMissionOpensItsOwnPause()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnDailyMission", "tap DailyMissionItem.m_btnDailyMission", "wait 2", "key Escape");
		Assert.Null(Game.Open<PopupPause>());
		Assert.Equal("Leave the daily mission?", Game.Open<PopupPauseDailyMission>().m_textExplain.text);
		Game.Do("tap PopupPauseDailyMission.m_btnNo");
		Assert.NotNull(Game.Open<SceneInGame>());
		Game.Do("key Escape", "tap PopupPauseDailyMission.m_btnYes", "wait 1");
		Assert.Null(Game.Open<SceneInGame>());
		Assert.NotNull(Game.Open<SceneDailyMission>());
	}

	[Fact]
	public void TheShopListsPacksRefusesPurchasesAndGivesThreeHintsForAnAd()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnShop");
		SceneShop shop = Game.Open<SceneShop>();
		Assert.Equal(new[] { "x5", "x12", "x30", "x65", "x140" }, shop.m_arrayTextHint.Select(t => t.text));
		Assert.Equal(new[] { "1200", "2500", "5900", "11000", "22000" }, shop.m_arrayTextHintPrice.Select(t => t.text));
		Assert.Equal("3300", shop.m_textRemoveADPrice.text);
		int hints = Game.Data.hint;
		foreach (string button in new[] { "m_arrayBtnHint[0]", "m_btnRemoveAD" })
		{
			Game.Do("tap SceneShop." + button);
			Assert.Equal("Purchase failed. (PaymentDeclined)", Game.Open<PopupCommonNotice>().m_textNotice.text);
			Game.Do("tap PopupCommonNotice.m_btnOK");
		}
		Assert.Contains("billing: com.example.blockpuzzle.hint5 unpaid", Game.Output.ToString());
		Assert.Equal(hints, Game.Data.hint);
		Assert.False(Game.Data.isRemoveAD);
		Assert.True(shop.m_btnRemoveAD.gameObject.activeSelf);

		Game.Do("tap SceneShop.m_btnShowAD");
		Assert.Equal(hints + 3, Game.Data.hint);
		Assert.Equal((hints + 3).ToString(), shop.m_textHintCount.text);
		Assert.NotNull(Game.Open<PopupShowADReward>());
		Game.Do("tap PopupShowADReward.m_btnOK", "tap SceneShop.m_btnBack", "wait 1");
		Assert.NotNull(Game.Open<SceneLobby>());
	}

	[Fact]
	public void PaidShopPurchasesGrantHintsOrRemoveAds()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnShop");
		SceneShop shop = Game.Open<SceneShop>();
		int hints = Game.Data.hint;
		Paid("tap SceneShop.m_arrayBtnHint[1]");
		Assert.Equal(hints + 12, Game.Data.hint);
		Assert.NotNull(Game.Open<PopupBuyHint>());
		Game.Do("tap PopupBuyHint.m_btnOK");
		Paid("tap SceneShop.m_btnRemoveAD");
		Assert.True(Game.Data.isRemoveAD);
		Assert.False(shop.m_btnRemoveAD.gameObject.activeSelf);
		Assert.Contains("banner 320x50 hidden", Game.Output.ToString().Split("billing: com.example.blockpuzzle.removeads paid")[1]);
		Assert.Null(Game.Open<PopupCommonNotice>());
	}
}
