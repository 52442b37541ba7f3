/*
 * Drives stages to completion for testing, using inspector booleans that Update polls and resets.
 * StageClear reads the selected stage's map data and passes each placed block's index and position
 * to GameManager's non-public CallBackEndDragBlock through reflection. Auto clear hooks
 * CallBackGameState onto the in-game state-change event. Each state change then clears the stage,
 * closes a result popup through ClosePopupAfterOpen, or moves on to the next stage or scene.
 * AutoClear runs a similar sequence as one coroutine, using fixed waits instead of state
 * callbacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestClear : MonoBehaviour
{
    /// <summary>
    /// Inspector toggle. When set, Update resets it and runs Test on the selected theme's stages.
    /// </summary>
    public bool SelectThemeClear = false;
    public bool ClearStage = false;
    public bool StartAutoClear = false;
    public bool StopAutoClear = false;
    private Coroutine coroutineAutoClear;
    /// <summary>
    /// Highest stage index AutoClear keeps running through. -1 means the selected theme's stage
    /// count.
    /// </summary>
    public int stopStage = -1;

    // Update is called once per frame
    void Update()
    {
        // Each flag is cleared before its action, so one tick in the inspector runs the action
        // exactly once.
        if (SelectThemeClear)
        {
            SelectThemeClear = false;
            Test();
        }

        if (ClearStage)
        {
            ClearStage = false;
            StageClear();
        }

        if (StartAutoClear)
        {
            StartAutoClear = false;
            Singleton<DataManager>.Instance.ingame.m_eventChangeGameState.AddListener(CallBackGameState);
            // Subscribing first and then calling once by hand handles the state the game is
            // already in, without waiting for the next change.
            CallBackGameState();
        }

        if (StopAutoClear)
        {
            StopAutoClear = false;
            // This only stops future state callbacks. Coroutines already started by
            // CallBackGameState keep running.
            Singleton<DataManager>.Instance.ingame.m_eventChangeGameState.RemoveListener(CallBackGameState);
        }

        // Keyboard shortcut that clears the current stage once per key press.
        if (Input.GetKeyDown(KeyCode.C))
        {
            StageClear();
        }
    }

    /// <summary>
    /// Marks every stage except the last as cleared and opened, then opens the last one without
    /// clearing it. With 5 stages, max is 4, so stages 0 to 3 become clear and open, and stage 4 is
    /// only opened.
    /// </summary>
    private void Test()
    {
        for (int i = 0, max = Singleton<DataManager>.Instance.stage.m_selectThemeData.stages.Length - 1; i < max; i++)
        {
            Singleton<DataManager>.Instance.stage.m_selectThemeData.stages[i].stageSaveData.isClear = true;
            Singleton<DataManager>.Instance.stage.m_selectThemeData.stages[i].stageSaveData.isOpen = true;
        }

        Singleton<DataManager>.Instance.stage.m_selectThemeData.stages[Singleton<DataManager>.Instance.stage.m_selectThemeData.stages.Length - 1].stageSaveData.isOpen = true;
    }

    /// <summary>
    /// Looks up the method once. It then calls it for each block in the selected stage's map data
    /// whose putX is 0 or more, passing index, putX and putY.
    /// </summary>
    private void StageClear()
    {
        System.Type t = MonoSingleTon<GameManager>.Instance.GetType();
        // Instance with NonPublic matches only non-public instance methods. If no such method has
        // this name, method is null and the first Invoke throws.
        System.Reflection.MethodInfo method = t.GetMethod("CallBackEndDragBlock", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

        for (int i = 0, max = Singleton<DataManager>.Instance.stage.m_selectStageData.GetMapData().blocks.Length; i < max; i++)
        {
            // Blocks with a negative putX are skipped and never passed to the handler.
            if (Singleton<DataManager>.Instance.stage.m_selectStageData.GetMapData().blocks[i].putX < 0)
            {
                continue;
            }

            int index = Singleton<DataManager>.Instance.stage.m_selectStageData.GetMapData().blocks[i].index;
            int putX = Singleton<DataManager>.Instance.stage.m_selectStageData.GetMapData().blocks[i].putX;
            int putY = Singleton<DataManager>.Instance.stage.m_selectStageData.GetMapData().blocks[i].putY;
            method.Invoke(MonoSingleTon<GameManager>.Instance, new object[] { index, putX, putY });
        }
    }

    /// <summary>
    /// Runs on every in-game state change while auto clear is subscribed. Only PLAYING and the
    /// result states act; every other state does nothing.
    /// </summary>
    private void CallBackGameState()
    {
        switch (Singleton<DataManager>.Instance.ingame.gameState)
        {
            case INGAME_STATE.NONE:
                break;
            case INGAME_STATE.START_GAME_EFFECT:
                break;
            case INGAME_STATE.ALL_HINT_EFFECT:
                break;
            case INGAME_STATE.PLAYING:
                // If a hint popup is open, it is closed first, and the clear is delayed one second
                // after closing it.
                if(MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupEnableHint)
                {
                    PopupEnableHint hintPopup = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupEnableHint;
                    hintPopup.Close();
                    StartCoroutine(WaitForSecAction(1.0f, StageClear));
                }
                else
                {
                    StageClear();
                }
                break;
            case INGAME_STATE.END_GAME_EFFECT:
                break;
            case INGAME_STATE.RESULT_REWARD_SKIN:
                // Reward and hint result popups are closed once fully open, with no follow-up
                // action.
                StartCoroutine(ClosePopupAfterOpen<PopupResultGetReward>());
                break;
            case INGAME_STATE.RESULT_REWARD_SOUND:
                StartCoroutine(ClosePopupAfterOpen<PopupResultGetReward>());
                break;
            case INGAME_STATE.RESULT_REWARD_HINT:
                StartCoroutine(ClosePopupAfterOpen<PopupResultGetHint>());
                break;
            case INGAME_STATE.RESULT_CLEAR_THEME:
                // After the theme result popup closes, the game is exited and SceneMode is opened
                // through OepnSceneClosePreScene.
                StartCoroutine((ClosePopupAfterOpen<PopupResultClearTheme>(() =>
                {
                    MonoSingleTon<GameManager>.Instance.ExitGame();
                    MonoSingleTon<UIManager>.Instance.OepnSceneClosePreScene<SceneMode>();
                })));
                break;
            case INGAME_STATE.RESULT_CLEAR_STAGE:
                // After the stage result popup closes, the next stage is selected, then RelayGame
                // and StartGame run in that order.
                StartCoroutine(ClosePopupAfterOpen<PopupResultClearStage>(() =>
                {
                    Singleton<DataManager>.Instance.stage.SetNextStage();
                    MonoSingleTon<GameManager>.Instance.RelayGame();
                    MonoSingleTon<GameManager>.Instance.StartGame();
                }));
                break;
            case INGAME_STATE.REUSLT_DAILY_MISSION_COMPLETE:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits the given seconds in scaled time, then runs action once.
    /// </summary>
    private IEnumerator WaitForSecAction(float time, UnityEngine.Events.UnityAction action)
    {
        yield return new WaitForSeconds(time);
        action();

        yield break;
    }

    /// <summary>
    /// Polls UIManager every frame until the current popup is a T. It then waits until that same
    /// instance reaches OPEN_COMPLETE, waits one more second, closes it, and calls onComplete if
    /// one was given. There is no timeout: if a T never opens, the coroutine keeps polling.
    /// </summary>
    private IEnumerator ClosePopupAfterOpen<T>(UnityEngine.Events.UnityAction onComplete = null) where T : PopupBaseAnimation
    {
        T currPopup = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as T;
        while (currPopup == null)
        {
            yield return null;
            currPopup = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as T;
        }
        
        while (currPopup.popupState != PopupBaseAnimation.POPUP_ANIMATION_STATE.OPEN_COMPLETE)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.0f);
        currPopup.Close();

        if (onComplete != null)
        {
            onComplete();
        }

        yield break;
    }

    /// <summary>
    /// Loops while the selected stage index is at most stopStageIndex. Each pass closes any hint
    /// popup, waits for PLAYING, and clears the stage. It then closes result popups with fixed
    /// waits and starts the next stage when the stage result is showing.
    /// </summary>
    private IEnumerator AutoClear()
    {
        // With stopStage -1 and 10 stages, the bound is 10, so the loop runs while the index is 10
        // or less.
        int stopStageIndex = (stopStage == -1) ? Singleton<DataManager>.Instance.stage.m_selectThemeData.stages.Length : stopStage;
        while (Singleton<DataManager>.Instance.stage.m_selectStageData.index <= stopStageIndex)
        {
            if (MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupEnableHint) 
            {
                PopupEnableHint noticePopup = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupEnableHint;
                noticePopup.Close();
                yield return new WaitForSeconds(1.0f);
            }

            while (Singleton<DataManager>.Instance.ingame.gameState != INGAME_STATE.PLAYING)
            {
                yield return null;
            }

            StageClear();

            yield return new WaitForSeconds(1.0f);
            // The reward check runs twice, so two reward popups shown one after another are both
            // closed.
            if (MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupResultGetReward) 
            {
                PopupResultGetReward clearGetReward = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupResultGetReward;
                clearGetReward.Close();
                yield return new WaitForSeconds(2.5f);
            }

            if (MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupResultGetReward)
            {
                PopupResultGetReward clearGetReward = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupResultGetReward;
                clearGetReward.Close();
                yield return new WaitForSeconds(2.5f);
            }

            if (MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupResultGetHint)
            {
                PopupResultGetHint clearGetHint = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupResultGetHint;
                clearGetHint.Close();
                yield return new WaitForSeconds(2.5f);
            }

            if (MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupResultClearTheme)
            {
                PopupResultClearTheme clearTheme = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupResultClearTheme;
                clearTheme.Close();
                yield return new WaitForSeconds(2.5f);
            }

            // The stage result popup is not closed directly here. Its Close is passed to
            // StartGame, which runs after SetNextStage and ExitGame.
            if (MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() is PopupResultClearStage) 
            {
                PopupResultClearStage clearStage = MonoSingleTon<UIManager>.Instance.GetCurrentOpenPopup() as PopupResultClearStage;
                yield return new WaitForSeconds(2.5f);

                Singleton<DataManager>.Instance.stage.SetNextStage();
                MonoSingleTon<GameManager>.Instance.ExitGame();
                MonoSingleTon<GameManager>.Instance.StartGame(clearStage.Close);
            }
        }
    }
}
