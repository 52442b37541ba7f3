using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SettingTests
{
	static SceneSetting OpenSettings()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnOption");
		return Game.Open<SceneSetting>();
	}

	static string Notice() => Game.Open<PopupCommonNotice>()?.m_textNotice.text;

	static string OutputSince(int start) => Game.Output.ToString().Substring(start);

	static StageData[] Theme101() => Game.Data.stage.GetThemeDataByIndex(101).stages;

	[Fact]
	public void SettingsShowVersionToggleSaveResultLanguageAndSignInThenBackToTheLobby()
	{
		SceneSetting setting = OpenSettings();
		Assert.Equal("Android 1.1.4", setting.m_textVersion.text);
		Assert.Equal("ⓒ2017 Ralvilor All Rights Reserved.", setting.m_textCopyright.text);
		bool signedIn = GPGSManager.Instance.IsLogin();

		Game.Do("tap SceneSetting.m_btnSaveResult", "tap SceneSetting.m_btnLanguage", "tap SettingLanguage.m_btnKorean",
			"tap SettingLanguage.m_btnBack", "tap SceneSetting.m_btnSign");
		Assert.False(Game.Data.isSaveResult);
		Assert.Equal("m_spriteOff", setting.m_imgSaveOnOff.sprite.name);
		Assert.Equal("효과음", setting.m_textSFX.text);
		Assert.Equal("설정", setting.m_textTitle.text);
		Assert.NotEqual(signedIn, GPGSManager.Instance.IsLogin());
		Assert.Equal(signedIn ? "m_spriteOut" : "m_spriteIn", setting.m_imgSignInOut.sprite.name);
		Game.Do("tap SceneSetting.m_btnSign");
		Assert.Equal(signedIn, GPGSManager.Instance.IsLogin());

		Game.Do("tap SceneSetting.m_btnBack");
		Assert.NotNull(Game.Open<SceneLobby>());
		Assert.Null(Game.Open<SceneSetting>());
	}

	[Fact]
	public void SoundsOffPrintNothingAndMusicComesBackInTheGameSettingsWhichReturnToTheGame()
	{
		OpenSettings();
		Game.Do("tap SceneSetting.m_btnSFX", "tap SceneSetting.m_btnBGM", "tap SceneSetting.m_btnBack");
		int start = Game.Output.ToString().Length;
		Game.PlayStage(101, 1);
		Game.Do("tap SceneInGame.m_btnOption");
		Assert.DoesNotContain("sound:", OutputSince(start));
		Assert.NotNull(Game.Open<SceneSetting>());

		Game.Do("tap SceneSetting.m_btnBGM", "tap SceneSetting.m_btnBack");
		Assert.Equal("sound: Sounds/BGM/IN_GAME", OutputSince(start).Split('\n').Single(l => l.StartsWith("sound:")).Trim());
		Assert.NotNull(Game.Open<SceneInGame>());
	}

	[Fact]
	public void AJapanesePhoneStartsInJapaneseAndTheChosenLanguageTranslatesTitlesAndNotices()
	{
		Game.Start(language: "ja_JP.UTF-8");
		Assert.Equal("今日のプレゼント", Game.Open<SceneDailyGifts>().m_textTitle.text);
		Game.Do("tap SceneDailyGifts.m_btn_good", "tap SceneDailyGifts.m_btn_ok");
		Assert.Equal("ミッション", Game.Open<SceneLobby>().m_textMission.text);
		Game.Do("tap SceneLobby.m_btnOption", "tap SceneSetting.m_btnLanguage", "tap SettingLanguage.m_btnFrench", "tap SettingLanguage.m_btnBack");
		SceneSetting setting = Game.Open<SceneSetting>();
		Assert.Equal(SystemLanguage.French, Game.Data.m_language);
		Assert.Equal("Paramètres", setting.m_textTitle.text);
		if (!GPGSManager.Instance.IsLogin())
			Game.Do("tap SceneSetting.m_btnSign");
		Game.Do("tap SceneSetting.m_btnSaveGame");
		Assert.Equal("Sauvegardé dans le cloud.\n" + GPGSManager.Instance.m_saveGamemeteData.Description, Notice());
		Game.Do("tap PopupCommonNotice.m_btnOK", "tap SceneSetting.m_btnBack", "tap SceneLobby.m_btnShop", "tap SceneShop.m_btnRemoveAD");
		Assert.Equal("Échec de l'achat. (PaymentDeclined)", Notice());
	}

	[Fact]
	public void CloudSaveTellsItsDescriptionAndLoadAfterYesBringsTheSaveBack()
	{
		SceneSetting setting = OpenSettings();
		if (!GPGSManager.Instance.IsLogin())
			Game.Do("tap SceneSetting.m_btnSign");
		Game.Do("tap SceneSetting.m_btnSaveGame");
		string description = GPGSManager.Instance.m_saveGamemeteData.Description;
		Assert.Equal("Saved to the cloud.\n" + description, Notice());
		Assert.Equal(description, setting.m_textSaveTime.text);
		int star = Game.Data.star;

		Game.Do("tap PopupCommonNotice.m_btnOK");
		Game.Data.AddStar(5);
		Game.Do("tap SceneSetting.m_btnLoadGame", "tap PopupCommonNotice.m_btnNo");
		Assert.Equal(star + 5, Game.Data.star);
		Game.Do("tap SceneSetting.m_btnLoadGame");
		Assert.StartsWith("Load the cloud save of " + description + "?", Notice());
		Game.Do("tap PopupCommonNotice.m_btnYes");
		Assert.Equal("Loaded from the cloud.", Notice());
		Assert.Equal(star, Game.Data.star);
		Game.Do("tap PopupCommonNotice.m_btnOK", "tap SceneSetting.m_btnSign");
		Assert.Equal("", setting.m_textSaveTime.text);
	}

	[Fact]
	public void ACloudLoadDuringAGameKeepsItsStageToClearTodaysVisitMissionsAndItsExitStillListsTheInHouseAd()
	{
		OpenSettings();
		Game.Do("tap SceneSetting.m_btnSign", "tap SceneSetting.m_btnSaveGame", "tap PopupCommonNotice.m_btnOK", "tap SceneSetting.m_btnBack", "tap SceneLobby.m_btnLink");
		Game.PlayStage(101, 1);
		Game.Do("tap SceneInGame.m_btnOption", "tap SceneSetting.m_btnLoadGame", "tap PopupCommonNotice.m_btnYes", "tap PopupCommonNotice.m_btnOK", "tap SceneSetting.m_btnBack");
		Assert.Equal(1, Game.Data.mission.GetMissionDataByIndex(5).m_savedMission.currentCount);

		StageData stage = Game.Data.stage.GetThemeDataByIndex(101).stages[0];
		Game.Solve(stage.GetMapData());
		Assert.True(stage.stageSaveData.isClear);
		Game.Do("tap PopupResultClearStage.m_btnNext", "wait 2", "key Escape", "tap PopupPause.m_btnExit", "wait 1");
		StageListItem[] rows = Game.Open<SceneStage>().m_scroll.m_content.gameObject.GetComponentsInChildren<StageListItem>();
		Assert.Single(rows, i => i.gameObject.activeSelf && i.m_btnAD.gameObject.activeSelf);
	}

	[Fact]
	public void AdConfigComesFromTheDefaultFileAndTheStageListShowsItsInHouseAd()
	{
		Game.StartInLobby();
		GameBoostData config = Game.Data.gameboost.gameboostData;
		Assert.Equal(3, config.adshowplaycount);
		Assert.Equal(new[] { GAMEBOOST_AD_TYPE.APPLOVIN, GAMEBOOST_AD_TYPE.VUNGLE, GAMEBOOST_AD_TYPE.ADMOB }, config.mediationArray);

		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem.m_btnTheme");
		StageListItem ad = Program.Active<StageListItem>().First(i => i.m_btnAD.gameObject.activeInHierarchy);
		string image = ad.m_imgInhouse.sprite.name;
		Assert.Matches("^InHouse/inhouse_0[12]$", image);
		Game.Do("tap StageListItem.m_btnAD");
		Assert.Contains("open url: market://details?id=com.example.blockpuzzle" + (image.EndsWith("1") ? "2" : "3"), Game.Output.ToString());
	}

	[Fact]
	public void AnInterstitialFromTheFirstMediatorComesOnTheThirdNext()
	{
		Game.StartInLobby();
		Game.PlayStage(101, 1);
		Game.Do("attach TestClear");
		for (int clear = 1; clear <= 3; clear++)
		{
			int start = Game.Output.ToString().Length;
			Game.Do("set TestClear.ClearStage true", "wait 3", "tap PopupResultClearStage.m_btnNext", "wait 2");
			string[] ads = OutputSince(start).Split('\n').Where(l => l.Contains("interstitial")).Select(l => l.Trim()).ToArray();
			Assert.Equal(clear == 3 ? new[] { "ad: applovin interstitial" } : new string[0], ads);
		}
		Assert.Equal(0, AdManager.Instance.m_interstitial_stage_clear_count);
		Assert.Equal(4, Game.Data.stage.m_selectStageData.index);
	}

	[Fact]
	public void DevToolsClearAThemeButItsLastStageThenAutoClearFinishesIt()
	{
		Game.StartInLobby();
		Game.Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem.m_btnTheme", "attach TestClear", "set TestClear.SelectThemeClear true");
		Assert.All(Theme101().SkipLast(1), s => Assert.True(s.stageSaveData.isClear));
		Assert.False(Theme101().Last().stageSaveData.isClear);

		Game.Do("tap SceneStage.m_btnBack", "tap ThemeListItem.m_btnTheme", $"tap StageListItemEntity#{Theme101().Length - 1}.m_btnStage", "wait 2",
			"set TestClear.StartAutoClear true", "wait 15");
		Assert.True(Theme101().Last().stageSaveData.isClear);
		Assert.NotNull(Game.Open<SceneMode>());
	}

	[Fact]
	public void ACloudSnapshotFileSavedThenLoadedBringsTheStateBack()
	{
		string dataDir = Game.StartInLobby();
		int star = Game.Data.star, hint = Game.Data.hint;
		Game.Do("attach TestSaveGoogleCloud", "set TestSaveGoogleCloud.TestSaveData true");
		Assert.True(File.Exists(Path.Combine(dataDir, "Data", "TestGoogleCloudSave.Data")));

		Game.Data.AddStar(4);
		Game.Data.AddHint(2);
		Theme101()[0].stageSaveData.isClear = true;
		Game.Do("set TestSaveGoogleCloud.TestLoadData true");
		Assert.Equal(star, Game.Data.star);
		Assert.Equal(hint, Game.Data.hint);
		Assert.False(Theme101()[0].stageSaveData.isClear);
	}

	[Fact]
	public void TheSettingsTutorialShowsTheFourPageGuide()
	{
		OpenSettings();
		Game.Do("tap SceneSetting.m_btnTutorial");
		PopupGameGuide guide = Game.Open<PopupGameGuide>();
		string[] titles = { "Classic game", "Double game", "Rotation game", "Trick game" };
		for (int page = 0; page < 4; page++)
		{
			Assert.Equal(titles[page], guide.m_TextTitle.text);
			Assert.Equal(page < 3, guide.m_btnNext.gameObject.activeSelf);
			if (page < 3)
				Game.Do("tap PopupGameGuide.m_btnNext");
		}
		Game.Do("tap PopupGameGuide.m_btnOk");
		Assert.Null(Game.Open<PopupGameGuide>());
	}
}
