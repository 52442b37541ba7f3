using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheDailyGiftThenTheLobbyWithABanner()
	{
		Game.Start();
		Assert.NotNull(Game.Open<SceneDailyGifts>());
		Assert.Contains("banner 320x50 shown", Game.Output.ToString());
		Assert.Contains("flurry: session started", Game.Output.ToString());
		Game.Do("tap SceneDailyGifts.m_btn_good", "tap SceneDailyGifts.m_btn_ok");
		Assert.NotNull(Game.Open<SceneLobby>());
	}

	[Fact]
	public void TermsOnAKoreanPhoneHoldTheLoadingUntilBothAreTickedOnFirstLaunchOnly()
	{
		string dir = Game.Start(language: "ko_KR.UTF-8");
		Game.Do("tap PopupTermsofUse.m_btnTermUse", "tap PopupTermsofUse.m_btnTermUse", "tap PopupTermsofUse.m_btnPrivacy", "wait 3");
		Assert.NotNull(Game.Open<PopupTermsofUse>());
		Assert.Null(Game.Open<MainScene>());
		Game.Do("tap PopupTermsofUse.m_btnTermUse", "wait 4");
		Assert.NotNull(Game.Open<SceneDailyGifts>());
		Game.Do("pause");
		UnityPlayer.Start(dir); // the next launch, past its logo: no terms
		UnityPlayer.RunSeconds(3f);
		Assert.Null(Game.Open<PopupTermsofUse>());
		Game.Start(dir, "ko_KR.UTF-8");
		Assert.NotNull(Game.Open<SceneDailyGifts>());
	}

	[Theory]
	[InlineData("m_btn_veryGood", DAILY_GIFT_FEELING.VERY_GOOD, MYPAGE_TYPE.GOOD_SUM)]
	[InlineData("m_btn_good", DAILY_GIFT_FEELING.GOOD, MYPAGE_TYPE.NORMAL_SUM)]
	[InlineData("m_btn_bad", DAILY_GIFT_FEELING.BAD, MYPAGE_TYPE.BAD_SUM)]
	public void DailyGiftGivesHintsAndATextForTheFeeling(string button, DAILY_GIFT_FEELING feeling, MYPAGE_TYPE counted)
	{
		Game.Start();
		int hints = Game.Data.hint;
		Game.Do("tap SceneDailyGifts." + button);
		Assert.InRange(Game.Data.hint - hints, 1, 2);
		Assert.Contains(Game.Open<SceneDailyGifts>().m_text_explain_001.text, Singleton<TableManager>.Instance.dailyGift.m_arrayDailyGift
			.Where(g => g.feeling == feeling).Select(g => Singleton<TranslateManager>.Instance.GetTranslateText(g.text)));
		Assert.Equal(1, Game.Data.mypage.GetMyPageDataByType(counted).m_saveMyPageData.count);
		Assert.Equal(1, Game.Data.mypage.GetMyPageDataByType(MYPAGE_TYPE.VISIT_SUM).m_saveMyPageData.count);
		Assert.False(Game.Data.dailygift.IsEnableDailyGift());
		Game.Do("tap SceneDailyGifts.m_btn_ok");
		Assert.NotNull(Game.Open<SceneLobby>());
	}

	// today's gift taken: a restart the same day opens the lobby; a day later the gift is back
	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void GiftComesBackOnANewDayOnly(int daysAgo, bool gift)
	{
		string dir = Game.StartInLobby();
		Game.Data.refreshTime = DateTime.Today.AddDays(-daysAgo);
		Game.Do("pause");
		Game.Start(dir);
		Assert.Equal(gift, Game.Open<SceneDailyGifts>() != null);
		Assert.Equal(!gift, Game.Open<SceneLobby>() != null);
		Assert.Equal(DateTime.Today, Game.Data.refreshTime);
	}

	[Fact]
	public void BackKeyGoesBackAndInTheLobbyOpensTheQuitPopup()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnPlay", "key Escape");
		Assert.NotNull(Game.Open<SceneLobby>());
		Game.Do("key Escape", "tap PopupQuit.m_btnMoreGame");
		Assert.Contains("open url: https://play.google.com/store/apps/dev", Game.Output.ToString());
		Game.Do("key Escape");
		Assert.Null(Game.Open<PopupQuit>());
		Game.Do("key Escape", "tap PopupQuit.m_btnNo");
		Assert.Null(Game.Open<PopupQuit>());
		Assert.NotNull(Game.Open<SceneLobby>());
	}

	// the player in its own process (a quit ends it), fed these lines
	static string RunPlayer(string dir, string language, string input)
	{
		ProcessStartInfo info = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "Player.dll")}\" --data \"{dir}\"")
			{ RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
		info.Environment["LANG"] = language;
		info.Environment.Remove("LC_ALL");
		using Process player = Process.Start(info);
		player.StandardInput.Write(input);
		player.StandardInput.Close();
		string output = player.StandardOutput.ReadToEnd();
		player.WaitForExit();
		return output;
	}

	[Fact]
	public void TheBackKeyOnTheTermsEndsThePlayer()
	{
		string output = RunPlayer(Game.NewDataDir(), "ko_KR.UTF-8", "wait 5\nkey Escape\nshow\n");
		Assert.Contains("\nquit", output);
		Assert.DoesNotContain("> show", output);
	}

	[Fact]
	public void QuitYesSavesAndEndsThePlayer()
	{
		string dir = Game.NewDataDir();
		string output = RunPlayer(dir, "en_US.UTF-8", "wait 5\ntap SceneDailyGifts.m_btn_good\ntap SceneDailyGifts.m_btn_ok\nkey Escape\ntap PopupQuit.m_btnYes\nshow\n");
		Assert.Contains("\nquit", output);
		Assert.DoesNotContain("> show", output);
		var saved = JsonConvert.DeserializeObject<SaveMyPageData[]>(FileInOut.ReadFile(dir + "/Data/mypage.data", true));
		Assert.InRange(saved.Single(m => m.type == MYPAGE_TYPE.PLAY_TIME).count, 2, 10);
		Assert.Contains("KEY_CHECK_TERM_USE", File.ReadAllText(dir + "/playerprefs.json"));
	}

	[Theory]
	[InlineData("m_btnOK", true)]
	[InlineData("m_btnLater", false)]
	public void ReviewRequestAfterStage33OfTheme101(string button, bool store)
	{
		Game.StartInLobby();
		Game.Data.stage.GetThemeDataByIndex(101).stages[31].stageSaveData.isOpen = true;
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem.m_btnTheme", "tap StageListItemEntity#31.m_btnStage", "wait 2");
		Game.Solve(Game.Data.stage.m_selectStageData.GetMapData());
		Assert.Null(Game.Open<PopupRequestReview>());
		Game.Do("tap PopupResultClearStage.m_btnNext", "wait 2");
		Game.Solve(Game.Data.stage.m_selectStageData.GetMapData());
		Assert.NotNull(Game.Open<PopupRequestReview>());
		Game.Do("tap PopupRequestReview." + button);
		Assert.Null(Game.Open<PopupRequestReview>());
		Assert.NotNull(Game.Open<PopupResultClearStage>());
		Assert.Equal(store, Game.Output.ToString().Contains("open url: market://details?id=com.obsadex.blockfantasy"));
	}

	[Fact]
	public void PauseSavesAndARestartReadsBackWhatWasSaved()
	{
		string dir = Game.StartInLobby();
		DataManager d = Game.Data;
		d.AddStar(5);
		d.stage.OpenThemeByStar(d.stage.GetThemeDataByIndex(102));
		d.stage.GetThemeDataByIndex(101).stages[0].stageSaveData.isClear = true;
		d.stage.GetThemeDataByIndex(101).stages[1].stageSaveData.isOpen = true;
		d.skin.ClearTheme(102);
		d.sound.ClearTheme(101);
		d.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_LINK);
		d.mypage.AddViewAD();
		d.AddHint(-d.hint);
		d.SetSkinType(SKIN_TYPE.GREEN);
		d.SetSoundType(SOUND_TYPE.XYLOPHONE);
		d.SetPlayBGM(false);
		d.SetSaveResult(false);
		d.SetLanguage(SystemLanguage.Korean);
		Game.Do("wait 3", "pause");
		string saved = Saved();
		int refill = Singleton<SaveDataManager>.Instance.saveGameData.hintRefillTime;
		Game.Start(dir);
		Assert.Equal(saved, Saved());
		Assert.True(Game.Data.stage.GetThemeDataByIndex(102).saveData.isOpen);
		Assert.InRange(Game.Data.hintRefillTime, refill - 6, refill);
	}

	static string Saved()
	{
		SaveDataManager s = Singleton<SaveDataManager>.Instance;
		DataManager d = Game.Data;
		return JsonConvert.SerializeObject(new object[] { s.saveGameData, s.dailygift.saveDailyGiftData, s.dailyMission.dailyMission, s.mission.m_missionData,
			s.mypage.m_listMyPageData, s.skin.m_listSkin, s.sound.m_listSound, s.stage.saveStageDatas, d.star, d.hint, d.allHint,
			d.isPlayBGM, d.isPlaySFX, d.isSaveResult, d.m_language, d.skinType, d.soundType });
	}
}
