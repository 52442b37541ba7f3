using System;
using System.Collections;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPGSManager
{
	private static GPGSManager instance;

	public static GPGSManager Instance{
		get{ 
			if( instance == null){
				instance = new GPGSManager();
			}

			return instance;
		}
	}

	private const string SAVE_FILE_NAME = "blockfantasy_save";

	public EventVoid m_eventChangeSaveData = new EventVoid();
	public ISavedGameMetadata m_saveGamemeteData;

	private UnityEngine.Events.UnityAction<bool> m_actionLogin;

	public void Init(){
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();
	}

	public void SetLoginAction(UnityEngine.Events.UnityAction<bool> actionLogin){
		m_actionLogin = actionLogin;
	}

	public void Login(){
		PlayGamesPlatform.Instance.Authenticate((bool success) => {
			if(success){
				PlayerPrefs.SetInt(DataManager.KEY_GOOGLE_LOGIN_ENABLE, 1);
				OpenSavedGame((status, game) => {
					if(status == SavedGameRequestStatus.Success){
						SetSaveGameData(game);
					}
				});
			}

			var action = m_actionLogin;
			m_actionLogin = null;
			if(action != null){
				action(success);
			}
		});
	}

	public void Logout(){
		PlayGamesPlatform.Instance.SignOut();
		PlayerPrefs.SetInt(DataManager.KEY_GOOGLE_LOGIN_ENABLE, 0);
		SetSaveGameData(null);
	}

	public bool IsLogin(){
		return PlayGamesPlatform.Instance.IsAuthenticated();
	}

	//////////////////////////////////////////////////////////////////////////
	//////////////////////////// Achievement /////////////////////////////////
	//////////////////////////////////////////////////////////////////////////
	public void ShowAchievement(){
		if(IsLogin()){
			PlayGamesPlatform.Instance.ShowAchievementsUI();
			return;
		}

		SetLoginAction((bool isLogin) => {
			if(isLogin){
				PlayGamesPlatform.Instance.ShowAchievementsUI();
			}
		});
		Login();
	}

	public void ClearThemeAchievement(MODE_TYPE mode, int themeIndex){
		ReportAchievement(string.Format("achievement_{0}_theme_{1}", mode, themeIndex));
	}

	public void ClearStageAchievement(MODE_TYPE mode, int themeIndex, int stageIndex){
		ReportAchievement(string.Format("achievement_{0}_stage_{1}_{2}", mode, themeIndex, stageIndex));
	}

	private void ReportAchievement(string id){
		if(IsLogin()){
			PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (bool success) => { });
		}
	}

	//////////////////////////////////////////////////////////////////////////
	//////////////////////////// Saved Game //////////////////////////////////
	//////////////////////////////////////////////////////////////////////////
	public void SaveGame(){
		if(!IsLogin()){
			ShowNotice("Notice(2)", NOTICE_COMMOM_TYPE.OK, null);
			return;
		}

		OpenSavedGame((status, game) => {
			if(status != SavedGameRequestStatus.Success){
				ShowNotice("Notice(3)", NOTICE_COMMOM_TYPE.OK, null);
				return;
			}

			byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new SaveGoogleCloudData(true)));
			SavedGameMetadataUpdate update = new SavedGameMetadataUpdate.Builder().WithUpdatedDescription(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")).Build();

			PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, update, data, (writeStatus, savedGame) => {
				if(writeStatus != SavedGameRequestStatus.Success){
					ShowNotice("Notice(3)", NOTICE_COMMOM_TYPE.OK, null);
					return;
				}
				SetSaveGameData(savedGame);
				ShowNotice("Notice(4)", NOTICE_COMMOM_TYPE.OK, null, savedGame.Description);
			});
		});
	}

	public void LoadGame(){
		if(!IsLogin()){
			ShowNotice("Notice(2)", NOTICE_COMMOM_TYPE.OK, null);
			return;
		}

		OpenSavedGame((status, game) => {
			if(status != SavedGameRequestStatus.Success){
				ShowNotice("Notice(5)", NOTICE_COMMOM_TYPE.OK, null);
				return;
			}

			PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(game, (readStatus, data) => {
				if(readStatus != SavedGameRequestStatus.Success || data.Length == 0){
					ShowNotice("Notice(6)", NOTICE_COMMOM_TYPE.OK, null);
					return;
				}

				ShowNotice("Notice(7)", NOTICE_COMMOM_TYPE.YES_NO, () => {
					JsonConvert.DeserializeObject<SaveGoogleCloudData>(Encoding.UTF8.GetString(data)).SetData();
					SetSaveGameData(game);
					MonoSingleTon<UIManager>.Instance.StartCoroutine(ShowNoticeNextFrame("Notice(8)"));
				}, game.Description);
			});
		});
	}

	private void OpenSavedGame(Action<SavedGameRequestStatus, ISavedGameMetadata> onOpened){
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(SAVE_FILE_NAME, DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, onOpened);
	}

	private void SetSaveGameData(ISavedGameMetadata game){
		m_saveGamemeteData = game;
		m_eventChangeSaveData.Invoke();
	}

	// the yes/no notice closes itself after its yes action: tell the result once it is closed
	private IEnumerator ShowNoticeNextFrame(string key){
		yield return null;
		ShowNotice(key, NOTICE_COMMOM_TYPE.OK, null);
	}

	// the text of a translation key, its {0} filled with args
	private void ShowNotice(string key, NOTICE_COMMOM_TYPE type, UnityEngine.Events.UnityAction actionYes, params object[] args){
		Singleton<DataManager>.Instance.m_noticeText = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText(key), args);
		Singleton<DataManager>.Instance.m_noticeCommonType = type;
		MonoSingleTon<UIManager>.Instance.OpenPopup<PopupCommonNotice>().m_actionClickYes = actionYes;
	}
}
