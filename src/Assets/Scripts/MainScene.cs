/*
 * Boots the game scene by initializing the UI, sprite, game and effect managers, showing a banner
 * ad and opening the lobby, then starts the lobby music one frame later. Each frame it handles the
 * Escape/back key, asks the data manager to check hint refills, and banks play time in 30-second
 * chunks. Pausing or quitting saves the total data and PlayerPrefs.
 */
using System.Collections;
using System.Diagnostics;
using UnityEngine;

public class MainScene : MonoBehaviour
{
    float playTime;

	IEnumerator Start()
    {
        MonoSingleTon<UIManager>.Instance.Init();
        MonoSingleTon<SpriteManager>.Instance.Init();
        AdManager.Instance.ShowBanner();
        SceneInGame inGame = MonoSingleTon<UIManager>.Instance.OpenScene<SceneInGame>();
        MonoSingleTon<UIManager>.Instance.CloseScene(inGame);

        MonoSingleTon<UIManager>.Instance.OpenLobby();
        MonoSingleTon<GameManager>.Instance.Init();
        MonoSingleTon<EffectManager>.Instance.Init();

        // Waits one frame so the background music starts after all the managers have been
        // initialized.
        yield return null;

        SoundManager.Instance.PlayBGM(SoundManager.SOUND_BGM_TYPE.OUT_GAME);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // A false result from the UI manager means it did not handle the back key, so a quit
            // confirmation popup opens instead.
            if(MonoSingleTon<UIManager>.Instance.AndroidBackKey() == false)
            {
                MonoSingleTon<UIManager>.Instance.OpenPopup<PopupQuit>();
            }
        }

        Singleton<DataManager>.Instance.CheckRefillHint();
        Singleton<DataManager>.Instance.CheckRefillAllHint();

        AddPlayTime();
    }

    private void AddPlayTime()
    {
        // Time builds up and is credited in 30-second chunks, keeping the remainder. For example,
        // 30.02 credits 30 and leaves 0.02.
        playTime += Time.deltaTime;    

        if(playTime > 30)
        {
            playTime -= 30;
            Singleton<DataManager>.Instance.mypage.AddPlayTime( 30 );
        }
    }

    private void OnApplicationPause(bool isPuase)
    {
        if(isPuase == true)
        {
            // Saves only when the app pauses. Nothing happens on resume.
            Singleton<SaveDataManager>.Instance.SaveTotalData();
            PlayerPrefs.Save();
        }

    }

    private void OnApplicationQuit()
    {
        // Credits the remainder that was never banked (under 30 seconds) before saving, so it is
        // stored with the totals.
        Singleton<DataManager>.Instance.mypage.AddPlayTime(playTime);

        Singleton<SaveDataManager>.Instance.SaveTotalData();
        PlayerPrefs.Save();

        Application.CancelQuit();
        Application.CancelQuit();

        Process.GetCurrentProcess().Kill();
    }

}
