using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	static MissionData Mission(int index) => Game.Data.mission.GetMissionDataByIndex(index);

	static SaveDailyMissionEntityData Daily(DAILY_MISSION_TYPE type) => Game.Data.dailyMission.GetDailyMissionDataByType(type).m_saveMissionData;

	static string Printed(int from) => Game.Output.ToString().Substring(from);

	[Fact]
	public void EasyDailyMissionPlaysFiveStagesAndOnlyTheLastPaysItsHintsOnce()
	{
		Game.StartInLobby();
		int hints = Game.Data.hint, reward = Daily(DAILY_MISSION_TYPE.EASY).rewardHint;
		Game.Do("tap SceneLobby.m_btnDailyMission", "tap DailyMissionItem#0.m_btnDailyMission", "wait 2");
		for (int stage = 1; stage < 5; stage++)
		{
			Game.Solve(Game.Data.dailyMission.m_selectDailyGameStage);
			Assert.NotNull(Game.Open<PopupDailyMissionClear>());
			Assert.Equal(hints, Game.Data.hint);
			Game.Do("tap PopupDailyMissionClear.m_btnNext", "wait 2");
		}
		Assert.Equal(105, Game.Data.dailyMission.m_selectDailyMissionStage.index);
		Game.Solve(Game.Data.dailyMission.m_selectDailyGameStage);
		Assert.Equal($"x{reward}", Game.Open<PopupDailyMissionFinalClear>().m_textHint.text);
		Assert.Equal(hints + reward, Game.Data.hint);
		Assert.Equal(1, Game.Data.mypage.GetMyPageDataByType(MYPAGE_TYPE.DAILY_MISSION_SUM).m_saveMyPageData.count);
		Game.Do("tap PopupDailyMissionFinalClear.m_btn_ok", "wait 1", "tap DailyMissionItem#0.m_btnDailyMission", "wait 1");
		Assert.NotNull(Game.Open<PopupAlreadyClearMission>());
		Assert.Null(Game.Open<SceneInGame>());
		Assert.Equal(hints + reward, Game.Data.hint);
	}

	[Fact]
	public void LeavingADailyMissionAfterAStageGoesThroughItsPauseAndStartsOverFromTheFirst()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnDailyMission", "tap DailyMissionItem#0.m_btnDailyMission", "wait 2");
		Game.Solve(Game.Data.dailyMission.m_selectDailyGameStage);
		Game.Do("tap PopupDailyMissionClear.m_btnLobby", "wait 1", "tap PopupPauseDailyMission.m_btnYes", "wait 1");
		Assert.NotNull(Game.Open<SceneDailyMission>());
		Assert.Null(Game.Open<PopupDailyMissionClear>());
		Assert.False(Daily(DAILY_MISSION_TYPE.EASY).isClear);
		Game.Do("tap DailyMissionItem#0.m_btnDailyMission", "wait 2");
		Assert.Equal(101, Game.Data.dailyMission.m_selectDailyMissionStage.index);
		Assert.NotNull(Game.Open<SceneInGame>());
	}

	[Fact]
	public void VisitMissionsCountAndAFinishedOnePaysHintsFromTheListWithNoticesInLobbyAndGame()
	{
		Game.StartInLobby();
		Assert.False(Game.Open<SceneLobby>().m_objMissionNotice.activeSelf);
		Game.Do("tap SceneLobby.m_btnLink", "tap SceneLobby.m_btnMore", "tap SceneLobby.m_btnMyPage", "tap SceneMyPage.m_btnBack",
			"tap SceneLobby.m_btnShop", "tap SceneShop.m_btnShowAD", "wait 1", "tap PopupShowADReward.m_btnOK", "tap SceneShop.m_btnBack");
		Assert.All(Enumerable.Range(2, 5), i => Assert.Equal(MissionData.REWARD_TYPE.REWARD_ENABLE, Mission(i).rewardType));
		Assert.True(Game.Open<SceneLobby>().m_objMissionNotice.activeSelf);
		Game.Do("tap SceneLobby.m_btnDailyMission", "tap DailyMissionItem#0.m_btnDailyMission", "wait 2");
		Assert.True(Game.Open<SceneInGame>().m_objMissionNotice.activeSelf);
		Game.Do("tap SceneInGame.m_btnMission", "wait 1");
		Assert.Contains("Share 1/1", Game.Open<SceneMission>().gameObject.GetComponentsInChildren<MissionItem>().Select(m => m.m_textExplain.text));
		int hints = Game.Data.hint;
		for (int item = 1; item <= 5; item++)
			Game.Do($"tap MissionItem#{item}.m_btnMission", "tap PopupMissionReward.m_btn_ok");
		Assert.Equal(hints + 5, Game.Data.hint);
		Assert.All(Enumerable.Range(2, 5), i => Assert.Equal(MissionData.REWARD_TYPE.REWARD_COMPLETE, Mission(i).rewardType));
		Game.Do("tap SceneMission.m_btnBack", "wait 1");
		Assert.False(Game.Open<SceneInGame>().m_objMissionNotice.activeSelf);
	}

	[Fact]
	public void MyPageCountsStatisticsAndAnOwnedSkinAndInstrumentDressTheBlocks()
	{
		Game.StartInLobby();
		Game.Data.skin.m_dicSkin[SKIN_TYPE.GREEN].skinPieces[0].m_saveSkinData.isGet = true; // the reward of clearing theme 102
		Game.Data.skin.m_dicSkin[SKIN_TYPE.GREEN].CheckGetSkin();
		Game.Data.sound.ClearTheme(101); // its reward: the xylophone
		Game.Do("tap SceneLobby.m_btnMyPage");
		string[] stats = Game.Open<SceneMyPage>().gameObject.GetComponentsInChildren<MyPageInfoItem>().Select(i => i.m_textInfo.text).ToArray();
		Assert.Contains("Visits <color=#eef532>1</color>", stats);
		Assert.Contains("Spring cleared <color=#eef532>X</color>", stats);
		Assert.Contains("Xylophone <color=#eef532>O</color>", stats);
		Assert.Contains("Piano <color=#eef532>X</color>", stats);
		Game.Do("tap MyPageSkin.m_btnInfo");
		Assert.NotNull(Game.Open<PopupExplainSkin>());
		Game.Do("tap PopupExplainSkin.m_btnOK", "tap MyPageSkin.m_btnGreen", "tap MyPageSound.m_btnInfo");
		Assert.NotNull(Game.Open<PopupExplainSound>());
		int from = Game.Output.ToString().Length;
		Game.Do("tap PopupExplainSound.m_btnOK", "tap MyPageSound.m_btnXylophone");
		Assert.Contains("sound: Sounds/Instrument/XYLOPHONE/4", Printed(from));
		Assert.True(Game.Open<MyPageSkin>().m_objSelectGreen.activeSelf);
		Assert.True(Game.Open<MyPageSound>().m_objSelectXylophone.activeSelf);
		Game.Do("tap SceneMyPage.m_btnBack", "tap SceneLobby.m_btnDailyMission", "tap DailyMissionItem#0.m_btnDailyMission", "wait 2");
		Assert.StartsWith("Sprites/Skin/GREEN/", Game.Open<GameBlockTile>().m_imgTile.sprite.name);
		from = Game.Output.ToString().Length;
		TableBlock block = Game.Data.dailyMission.m_selectDailyGameStage.blocks[0];
		Game.Do($"drop {block.index} {block.putX} {block.putY}");
		Assert.Contains("sound: Sounds/Instrument/XYLOPHONE/", Printed(from));
	}

	[Fact]
	public void PickingASkinOrInstrumentNotOwnedIsRefusedButItsNotesStillPlay()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnMyPage", "tap MyPageSkin.m_btnViolet");
		Assert.Equal(SKIN_TYPE.SKYBLUE, Game.Data.skinType);
		Assert.True(Game.Open<MyPageSkin>().m_objSelectBlue.activeSelf);
		int from = Game.Output.ToString().Length;
		Game.Do("tap MyPageSound.m_btnPiano");
		Assert.Contains("sound: Sounds/Instrument/PIANO/4", Printed(from));
		Assert.Equal(SOUND_TYPE.PANPIPES, Game.Data.soundType);
	}

	[Fact]
	public void LobbyExtrasShowAchievementsShareTheLinkOpenMoreGamesAndLightTheNotices()
	{
		Game.StartInLobby();
		SceneLobby lobby = Game.Open<SceneLobby>();
		Assert.True(lobby.m_objDailyMissionNotice.activeSelf); // the easy one is open
		Assert.False(lobby.m_objMyPageNotice.activeSelf);
		Game.Data.mypage.GetSound(SOUND_TYPE.XYLOPHONE); // what a theme clear gives
		Game.Do("tap SceneLobby.m_btnAchievement", "tap SceneLobby.m_btnLink", "tap SceneLobby.m_btnMore");
		string printed = Game.Output.ToString();
		Assert.Contains("gpgs: achievements shown", printed);
		Assert.Contains("share:  https://play.google.com/store/apps/details?id=com.obsadex.blockfantasy", printed);
		Assert.Contains("open url: https://play.google.com/store/apps/dev?id=DEVELOPER_ID", printed);
		Assert.True(lobby.m_objMissionNotice.activeSelf);
		Assert.True(lobby.m_objMyPageNotice.activeSelf);
		Game.Do("tap SceneLobby.m_btnMyPage", "tap SceneMyPage.m_btnBack");
		Assert.False(Game.Open<SceneLobby>().m_objMyPageNotice.activeSelf);
	}

	[Fact]
	public void MissionRewardStatesRepeatTheStarMissionAndCloseTheOthersOnce()
	{
		Game.StartInLobby();
		Game.Data.AddStar(9);
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_NON, Mission(7).rewardType);
		Game.Data.AddStar(1);
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_ENABLE, Mission(7).rewardType);
		Game.Data.mission.ClearDailyMission(); // two daily missions done the same day
		Game.Data.mission.ClearDailyMission();
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_ENABLE, Mission(1).rewardType);
		int hints = Game.Data.hint;
		Game.Do("tap SceneLobby.m_btnMission", "tap MissionItem#6.m_btnMission", "tap PopupMissionReward.m_btn_ok", "tap MissionItem#6.m_btnMission",
			"tap MissionItem#0.m_btnMission", "tap PopupMissionReward.m_btn_ok", "tap MissionItem#0.m_btnMission");
		Assert.Equal(hints + 2 + 1, Game.Data.hint);
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_NON, Mission(7).rewardType);
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_COMPLETE, Mission(1).rewardType);
		Game.Data.AddStar(10);
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_ENABLE, Mission(7).rewardType);
	}

	[Theory]
	[InlineData(4, false)]
	[InlineData(5, true)]
	public void TheNormalDailyMissionOpensOnlyWithEnoughStarsAndItsPurchaseIsRefused(int stars, bool opens)
	{
		Game.StartInLobby();
		Game.Data.SetStar(stars);
		Daily(DAILY_MISSION_TYPE.EASY).isClear = true; // as its last stage leaves it
		Game.Do("tap SceneLobby.m_btnDailyMission", "tap DailyMissionItem#1.m_btnDailyMission");
		if (opens)
			Game.Do("tap PopupQuestionDailyMission.m_btnYes", "wait 1");
		else
			Game.Do("tap PopupMoreStarDailyMission.m_btnUnlock", "wait 1");
		Assert.Equal(opens, Game.Open<PopupOpenDailyMission>() != null);
		Assert.Equal(!opens, Game.Open<PopupCommonNotice>() != null); // billing answers unpaid
		Assert.Equal(opens, Daily(DAILY_MISSION_TYPE.NORMAL).isOpen);
		Assert.Equal(opens, Game.Open<SceneDailyMission>().m_objNotice.activeSelf);
		Assert.Equal(opens ? 0 : stars, Game.Data.star);
	}

	[Fact]
	public void ANewDayResetsTheDailyMissionsAndTheVisitMissionsOnly()
	{
		string dir = Game.StartInLobby();
		Game.Data.AddStar(3);
		Game.Do("tap SceneLobby.m_btnLink", "tap SceneLobby.m_btnMission", "tap MissionItem#4.m_btnMission", "tap PopupMissionReward.m_btn_ok");
		Daily(DAILY_MISSION_TYPE.EASY).isClear = true; // as its last stage leaves it
		Singleton<SaveDataManager>.Instance.dailyMission.Save();
		Game.Data.refreshTime = DateTime.Now.AddDays(-1);
		Singleton<SaveDataManager>.Instance.SaveGameData();

		Game.StartInLobby(dir);
		Assert.False(Daily(DAILY_MISSION_TYPE.EASY).isClear);
		Assert.True(Game.Open<SceneLobby>().m_objDailyMissionNotice.activeSelf);
		Assert.Equal(0, Mission(5).m_savedMission.currentCount);
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_NON, Mission(5).rewardType);
		Assert.Equal(3, Mission(7).m_savedMission.currentCount);
		Game.Do("tap SceneLobby.m_btnLink");
		Assert.Equal(MissionData.REWARD_TYPE.REWARD_ENABLE, Mission(5).rewardType);
	}
}
