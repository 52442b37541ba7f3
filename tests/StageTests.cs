using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests
{
	static GameBlock Block(int index) => GameManager.Instance.m_blockManager.GetBlockByIndex(index);

	static bool Holds(Transform parent, int index) => Enumerable.Range(0, parent.childCount).Any(i => parent.GetChild(i) == Block(index).transform);

	static bool OnBoard(int index) => Block(index).m_blockState == BLOCK_STATE.PUT_MAP && Holds(Game.Open<SceneInGame>().m_transPutBlock, index);

	static bool Waiting(int index) => Block(index).m_blockState == BLOCK_STATE.PUT_WAIT && Holds(Game.Open<SceneInGame>().m_transWaitBlock, index);

	static string Number(ImageNumber number) => string.Concat(number.gameObject.GetComponentsInChildren<Image>().Select(i => i.sprite.name.Last()));

	static int MyPage(MYPAGE_TYPE type) => Game.Data.mypage.GetMyPageDataByType(type).m_saveMyPageData.count;

	static List<INGAME_STATE> States()
	{
		List<INGAME_STATE> states = new List<INGAME_STATE>();
		Game.Data.ingame.m_eventChangeGameState.AddListener(() => states.Add(Game.Data.ingame.gameState));
		return states;
	}

	[Fact]
	public void ThemeListThenStageListFourARowWithAnAdRowThenAStage()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnPlay");
		ThemeListItem[] themes = Program.Active<ThemeListItem>().Take(4).ToArray();
		Assert.Equal(new[] { "Spring", "Summer", "Autumn", "Winter" }, themes.Select(t => t.m_textName.text));
		Assert.True(themes[0].m_objOpen.activeSelf && !themes[0].m_objLock.activeSelf);
		Assert.Equal("0", Number(themes[0].m_numCurrentStage));
		Assert.Equal("34", Number(themes[0].m_numMaxStage));
		Assert.True(themes[1].m_objLock.activeSelf && !themes[1].m_objOpen.activeSelf);
		Assert.Equal("3", Number(themes[1].m_numOpenStarCount));
		Assert.Equal(2, themes[1].m_difficultyStar.m_imgStars.Count(s => s.gameObject.activeSelf));
		Assert.True(themes[3].m_objUpdateSoon.activeSelf && !themes[3].m_objLock.activeSelf);

		Game.Do("tap ThemeListItem#3.m_btnTheme");
		Assert.NotNull(Game.Open<SceneMode>());
		Game.Do("tap ThemeListItem#0.m_btnTheme");
		StageListItem[] rows = Program.Active<StageListItem>().Where(r => r != Game.Open<SceneStage>().m_scrollItem).ToArray();
		Assert.Equal(10, rows.Length);
		Assert.True(rows[0].m_btnAD.gameObject.activeSelf && !rows[0].m_transItemRoot.gameObject.activeSelf);
		Assert.All(rows.Skip(1).Take(8), r => Assert.Equal(4, r.gameObject.GetComponentsInChildren<StageListItemEntity>().Length));
		StageListItemEntity[] stages = Program.Active<StageListItemEntity>().ToArray();
		Assert.Equal(34, stages.Length);
		Assert.True(stages[0].m_objNotClear.activeSelf);
		Assert.Equal("m_spriteLock", stages[1].m_imgStage.sprite.name);

		Game.Do("tap StageListItemEntity#1.m_btnStage");
		Assert.NotNull(Game.Open<SceneStage>());
		Game.Do("tap StageListItemEntity#0.m_btnStage", "wait 1");
		Assert.NotNull(Game.Open<SceneInGame>());
		Assert.Equal(1, Game.Data.stage.m_selectStageData.index);
	}

	[Theory]
	[InlineData("tap PopupResultClearStage.m_btnNext", typeof(SceneInGame))]
	[InlineData("tap PopupResultClearStage.m_btnLobby", typeof(SceneLobby))]
	[InlineData("tap PopupResultClearStage.m_btnMyPage", typeof(SceneMyPage))]
	public void AFullBoardEndsTheStageWithItsResultAndOpensTheNext(string tap, System.Type then)
	{
		Game.StartInLobby();
		Game.PlayStage(101, 1);
		List<INGAME_STATE> states = States();
		int stars = Game.Data.star, blocks = MyPage(MYPAGE_TYPE.GET_BLOCK_SUM);
		Game.Do("drop 1 0 0");
		Assert.True(Waiting(1));
		Game.Do("drop 1 2 3");
		Assert.True(OnBoard(1));
		Assert.DoesNotContain(INGAME_STATE.END_GAME_EFFECT, states);
		Game.Do("drop 2 5 2", "wait 2");
		Assert.Equal(new[] { INGAME_STATE.END_GAME_EFFECT, INGAME_STATE.RESULT_CLEAR_STAGE }, states);
		PopupResultClearStage result = Game.Open<PopupResultClearStage>();
		Assert.Equal("Stage   1/34 Clear!", result.m_textStageClear.text);
		Assert.Matches("^00:0[2-5]$", result.m_textClearTime.text);
		Assert.Equal(stars + 1, Game.Data.star);
		Assert.Equal(blocks + 7, MyPage(MYPAGE_TYPE.GET_BLOCK_SUM));
		Assert.True(Game.Data.stage.m_selectThemeData.stages[1].stageSaveData.isOpen);

		Game.Do(tap, "wait 2");
		Assert.Null(Game.Open<PopupResultClearStage>());
		Assert.Contains(Program.Active<SceneBase>(), s => s.GetType() == then);
		if (then == typeof(SceneInGame))
			Assert.Equal(2, Game.Data.stage.m_selectStageData.index);
	}

	[Fact]
	public void TheLastStageGivesTheThemesRewardsThenItsClear()
	{
		Game.StartInLobby();
		ThemeData summer = Game.Data.stage.GetThemeDataByIndex(102);
		summer.saveData.isOpen = true;
		summer.stages[0].stageSaveData.isOpen = true;
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem#1.m_btnTheme", "attach TestClear", "set TestClear.SelectThemeClear True",
			"tap SceneStage.m_btnBack", "tap ThemeListItem#1.m_btnTheme", "tap StageListItemEntity#2.m_btnStage", "wait 2",
			"drop 1 4 2", "drop 2 2 2");
		Assert.Equal(INGAME_STATE.PLAYING, Game.Data.ingame.gameState);
		Game.Do("drop 3 4 4", "wait 2");
		Assert.True(Waiting(4)); // not in the solution: the board is full without it
		Assert.Equal("Piano", Game.Open<PopupResultGetReward>().m_textReward.text);
		Game.Do("tap PopupResultGetReward.m_btnLater", "wait 1");
		Assert.Equal("Green skin (1/1)", Game.Open<PopupResultGetReward>().m_textReward.text);
		Game.Do("tap PopupResultGetReward.m_btnLater", "wait 1");
		Assert.Equal("Summer", Game.Open<PopupResultClearTheme>().m_textTheme.text);
		Game.Do("tap PopupResultClearTheme.m_btn_ok", "wait 1");

		Assert.NotNull(Game.Open<SceneMode>());
		Assert.True(summer.saveData.isClear);
		Assert.True(Program.Active<ThemeListItem>().ElementAt(1).m_objComplete.activeSelf);
		Assert.Equal(1, Game.Data.mypage.GetMyPageDataByThemeIndex(102).m_saveMyPageData.count);
		Assert.Equal(1, Game.Data.mission.GetMissionDataByThemeIndex(102).m_savedMission.currentCount);
		Assert.True(Game.Data.sound.GetSoundDataByThemeIndex(102).m_saveSoundData.isGet);
		Assert.True(Game.Data.skin.GetPieceSkinByThemeIndex(102).m_saveSkinData.isGet);
	}

	[Fact]
	public void ReplayingAClearedLastStageGivesNoStarRewardOrThemeCount()
	{
		Game.StartInLobby();
		ThemeData summer = Game.Data.stage.GetThemeDataByIndex(102);
		foreach (StageData stage in summer.stages)
			stage.stageSaveData.isClear = stage.stageSaveData.isOpen = true;
		summer.saveData.isClear = true;
		int stars = Game.Data.star;
		Game.PlayStage(102, 3);
		Game.Do("drop 1 4 2", "wait 2");

		Assert.NotNull(Game.Open<PopupResultClearTheme>());
		Assert.Null(Game.Open<PopupResultGetReward>());
		Assert.Equal(stars, Game.Data.star);
		Assert.Equal(0, Game.Data.mypage.GetMyPageDataByThemeIndex(102).m_saveMyPageData.count);
		Assert.Equal(0, Game.Data.mission.GetMissionDataByThemeIndex(102).m_savedMission.currentCount);
	}

	[Fact]
	public void EveryTwentyFifthStageHasAHintBonus()
	{
		Game.StartInLobby();
		Game.PlayStage(101, 25);
		Assert.NotNull(Game.Open<PopupEnableHint>());
		int hints = Game.Data.hint;
		Game.Do("tap PopupEnableHint.m_btnOK", "drop 1 2 1", "drop 2 4 2", "drop 3 3 4", "drop 4 2 5", "wait 2");
		Assert.Equal(hints + 1, Game.Data.hint);
		Assert.Equal("Stage   25/34 Bonus hint!", Game.Open<PopupResultGetHint>().m_textExplain.text);
		Game.Do("tap PopupResultGetHint.m_btn_ok", "wait 1");
		Assert.NotNull(Game.Open<PopupResultClearStage>());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AClearedStageReplaysSolvedWhenSaveResultIsOn(bool saveResult)
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem.m_btnTheme", "tap StageListItemEntity.m_btnStage", "wait 2",
			"drop 1 2 3", "drop 2 5 2", "wait 2", "tap PopupResultClearStage.m_btnLobby", "wait 1");
		Game.Data.SetSaveResult(saveResult);
		Game.Do("tap SceneLobby.m_btnPlay");
		Assert.Equal("1", Number(Program.Active<ThemeListItem>().First().m_numCurrentStage));
		Game.Do("tap ThemeListItem.m_btnTheme");
		Assert.True(Program.Active<StageListItemEntity>().First().m_objStar.activeSelf);
		Assert.True(Program.Active<StageListItemEntity>().ElementAt(1).m_objNotClear.activeSelf);
		Game.Do("tap StageListItemEntity.m_btnStage", "wait 2");

		Assert.Null(Game.Open<Tutorial>());
		Assert.Equal(saveResult, OnBoard(1) && OnBoard(2));
		Assert.Equal(!saveResult, Waiting(1) && Waiting(2));
	}

	[Fact]
	public void TheTutorialTakesBlockOneThenBlockTwoAtTheirCellsOnce()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem.m_btnTheme", "tap StageListItemEntity.m_btnStage", "wait 2");
		Assert.NotNull(Game.Open<Tutorial>());
		Game.Do("drop 2 5 2", "drop 1 3 3");
		Assert.True(Block(2).m_blockState == BLOCK_STATE.PUT_WAIT && Block(1).m_blockState == BLOCK_STATE.PUT_WAIT);
		Game.Do("drop 1 2 3", "drop 2 5 2", "wait 2");
		Assert.Null(Game.Open<Tutorial>());
		Assert.NotNull(Game.Open<PopupResultClearStage>());
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_CLEAR_TUTORIAL_FIRST", 0));

		Game.Do("tap PopupResultClearStage.m_btnNext", "wait 2");
		Assert.NotNull(Game.Open<Tutorial>());
		Game.Do("drop 1 4 3", "drop 2 2 3", "wait 2");
		Assert.Null(Game.Open<Tutorial>());
		Assert.Equal(1, PlayerPrefs.GetInt("KEY_CLEAR_TUTORIAL_SECOND", 0));
	}

	[Theory]
	[InlineData("drop 1 8 3")] // off the board
	[InlineData("drop 1 4 4")] // on an obstacle
	[InlineData("drop 2 2 2", "drop 1 3 3")] // over another block
	public void ABlockGoesBackFromAPlaceItCannotTake(params string[] drops)
	{
		Game.StartInLobby();
		Game.PlayStage(102, 3);
		Game.Do(drops);
		Assert.True(Waiting(1));
		Assert.True(drops.Length == 1 || OnBoard(2));
		Assert.Contains("sound: Sounds/Effect/BLOCK_PUT_FAIL", Game.Output.ToString());
		Assert.DoesNotContain("exception", Game.Output.ToString());
	}
}
