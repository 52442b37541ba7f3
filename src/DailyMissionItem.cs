/*
 * Shows one daily mission as a clickable list entry. SetData stores the mission record and redraws
 * the entry from its saved state: background sprite, difficulty stars, the complete/open/lock
 * markers and the translated title. A click plays a sound and passes the stored record to the
 * callback registered through SetClickEvent, so SetData must run before a click carries useful
 * data. The click listener is attached only while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class DailyMissionItem : MonoBehaviour
{
    public Button m_btnDailyMission;

    public Image m_imgBack;
    public Text m_textTitle;
    public DifficultyStar m_difficultyStar;
    public GameObject m_objComplete;
    public GameObject m_objOpen;
    public GameObject m_objLock;
    public ImageNumber m_numOpenStar;

    public Sprite m_spriteOpenBack;
    public Sprite m_spriteLockBack;

    /// <summary>
    /// Null until SetClickEvent runs; a click then only plays the sound.
    /// </summary>
    private UnityAction<DailyMissionData> m_actionSelectDailyMission;

    private DailyMissionData m_dailyMissionData;

    private void OnEnable()
    {
        AddButtonEvent();
    }

    private void OnDisable()
    {
        RemoveButtonEvent();
    }

    private void AddButtonEvent()
    {
        m_btnDailyMission.onClick.AddListener(OnClickDailyMission);
    }

    private void RemoveButtonEvent()
    {
        m_btnDailyMission.onClick.RemoveListener(OnClickDailyMission);
    }

    private void OnClickDailyMission()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

        if (m_actionSelectDailyMission != null)
        {
            m_actionSelectDailyMission(m_dailyMissionData);
        }
    }

    public void SetClickEvent(UnityAction<DailyMissionData> actionSelectDailyMission)
    {
        m_actionSelectDailyMission = actionSelectDailyMission;
    }

    public void SetData(DailyMissionData dailyMissionData)
    {
        m_dailyMissionData = dailyMissionData;

        m_numOpenStar.SetNumber(m_dailyMissionData.requestStar);
        SetImageSprite();
        SetDifficult();
        SetDailyMissionState();

        CheckRewardEffect();

        m_textTitle.text = TranslateManager.Instance.GetTranslateText(m_dailyMissionData.translate);
    }

    private void SetImageSprite()
    {
        m_imgBack.sprite = m_dailyMissionData.m_saveMissionData.isOpen ? m_spriteOpenBack : m_spriteLockBack;
    }

    private void SetDifficult()
    {
        // EASY maps to 2, NORMAL to 5, and any other type to 10.
        m_difficultyStar.SetData(
            m_dailyMissionData.m_saveMissionData.type == DAILY_MISSION_TYPE.EASY ? 2 :
            m_dailyMissionData.m_saveMissionData.type == DAILY_MISSION_TYPE.NORMAL ? 5 : 10
        );
    }

    private void SetDailyMissionState()
    {
        // Exactly one of the three markers is active: open and cleared shows complete, open and
        // not cleared shows open, and not open shows lock whatever isClear holds.
        m_objComplete.SetActive(m_dailyMissionData.m_saveMissionData.isOpen && m_dailyMissionData.m_saveMissionData.isClear);
        m_objOpen.SetActive(m_dailyMissionData.m_saveMissionData.isOpen && !m_dailyMissionData.m_saveMissionData.isClear);

        m_objLock.SetActive(!m_dailyMissionData.m_saveMissionData.isOpen);
    }

    private void CheckRewardEffect()
    {
        if (m_dailyMissionData.m_saveMissionData.isShowRewardEffect)
        {
            // The flag is cleared before saving, so the sound plays once and a later SetData for
            // the same record stays silent.
            m_dailyMissionData.m_saveMissionData.isShowRewardEffect = false;

            SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_ITEM);
            SaveDataManager.Instance.dailyMission.Save();
        }
    }
}
