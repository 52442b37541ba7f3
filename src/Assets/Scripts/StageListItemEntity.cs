/*
 * One stage button in a stage row. SetData stores the stage and its click callback, works out a
 * lock, open or cleared state from the stage's save data, and shows the number, star, not-cleared
 * marker and lock or clear sprite to match. A click plays the OK sound and passes the stage to the
 * callback whatever its state. The callback has to decide what a locked stage does.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StageListItemEntity : MonoBehaviour
{
    enum STAGE_STATE
    {
        LOCK = 0,
        NOCLEAR,
        CLEAR
    }

    public Button m_btnStage;

    public GameObject m_objStar;

    public GameObject m_objHighlight;

    public GameObject m_objNotClear;

    public Image m_imgStage;

    public ImageNumber m_numStage;

    public Sprite m_spriteClear;

    public Sprite m_spriteLock;

    private StageData m_stageData;

    private UnityAction<StageData> m_actionOnclickStage;

    private void OnEnable()
    {
        m_btnStage.onClick.AddListener(OnClickStage);
    }

    private void OnDisable()
    {
        m_btnStage.onClick.RemoveListener(OnClickStage);
    }

    private void OnClickStage()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        if (m_actionOnclickStage != null)
        {
            m_actionOnclickStage(m_stageData);
        }
    }

    public void SetData(StageData stageData, UnityAction<StageData> actionOnclickStage)
    {
        m_stageData = stageData;
        m_actionOnclickStage = actionOnclickStage;

        m_numStage.SetNumber(stageData.index);

        STAGE_STATE state = GetStageState();
        // Locked shows only the lock sprite. Open but not cleared shows the number and the
        // not-cleared object but no image. Cleared shows the number, the star and the clear
        // sprite.
        m_numStage.gameObject.SetActive(state != STAGE_STATE.LOCK);
        m_objStar.SetActive(state == STAGE_STATE.CLEAR);
        m_objNotClear.SetActive(state == STAGE_STATE.NOCLEAR);
        m_imgStage.gameObject.SetActive(state != STAGE_STATE.NOCLEAR);
        m_imgStage.sprite = state == STAGE_STATE.LOCK ? m_spriteLock : m_spriteClear;
        // The image is resized to its sprite because the lock and clear sprites can differ in
        // size.
        m_imgStage.SetNativeSize();
    }

    private STAGE_STATE GetStageState()
    {
        // No stage data, or an unopened stage, counts as locked. An opened stage is CLEAR or
        // NOCLEAR by its isClear flag.
        if (m_stageData == null)
            return STAGE_STATE.LOCK;

        if (m_stageData.stageSaveData.isOpen)
        {
            if (m_stageData.stageSaveData.isClear)
            {
                return STAGE_STATE.CLEAR;
            }
            else
            {
                return STAGE_STATE.NOCLEAR;
            }
        }
        else
        {
            return STAGE_STATE.LOCK;
        }
    }
}
