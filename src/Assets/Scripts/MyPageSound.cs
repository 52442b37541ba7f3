/*
 * Shows the instrument sound choices, plays a short demo on each click and selects the instrument
 * only if it is owned. OnEnable subscribes the title to language changes, wires six buttons, sets
 * the selection markers from DataManager.soundType and fills each SoundItem. OnDisable removes the
 * subscription and the listeners. Each instrument button goes through ClickSound, which keeps at
 * most one demo coroutine, tracked in m_coroutineDemoSound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class MyPageSound : MonoBehaviour 
{
    public Text m_textTitle;

    public Button m_btnInfo;

    public Button m_btnXylophone;

    public Button m_btnPiano;

    public Button m_btnGuitar;

    public Button m_btnPanpipes;

    public Button m_btnElectric;

    public GameObject m_objSelectXylophone;

    public GameObject m_objSelectPiano;

    public GameObject m_objSelectGuitar;

    public GameObject m_objSelectPanpipes;

    public GameObject m_objSelectElectric;

    public SoundItem[] m_arraySoundItems;

    /// <summary>
    /// Holds the running demo so a later click can stop it. PlayDemoSound sets it back to null when
    /// the demo finishes.
    /// </summary>
    private Coroutine m_coroutineDemoSound;

    private void OnEnable()
    {
		Singleton<DataManager>.Instance.event_change_languege.AddListener(SetTranslateText);
		SetTranslateText();
		
        AddButtonEvent();

        SetSelectSoundIcon();
        SetSoundIcon();
    }

    private void OnDisable()
    {
        Singleton<DataManager>.Instance.event_change_languege.RemoveListener(SetTranslateText);
        RemoveButtonEvent();
    }

    private void AddButtonEvent()
    {
        m_btnInfo.onClick.AddListener(OnClickInfo);
        m_btnXylophone.onClick.AddListener(OnClickXylophone);
        m_btnPiano.onClick.AddListener(OnClickPiano);
        m_btnGuitar.onClick.AddListener(OnClickGuitar);
        m_btnPanpipes.onClick.AddListener(OnClickPanpipes);
        m_btnElectric.onClick.AddListener(OnClickElectric);
    }

    private void RemoveButtonEvent()
    {
        m_btnInfo.onClick.RemoveListener(OnClickInfo);
        m_btnXylophone.onClick.RemoveListener(OnClickXylophone);
        m_btnPiano.onClick.RemoveListener(OnClickPiano);
        m_btnGuitar.onClick.RemoveListener(OnClickGuitar);
        m_btnPanpipes.onClick.RemoveListener(OnClickPanpipes);
        m_btnElectric.onClick.RemoveListener(OnClickElectric);
    }

    private void OnClickInfo()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        MonoSingleTon<UIManager>.Instance.OpenPopup<PopupExplainSound>();
    }

    private void OnClickXylophone()
    {
        ClickSound(SOUND_TYPE.XYLOPHONE);
    }

    private void OnClickPiano()
    {
        ClickSound(SOUND_TYPE.PIANO);
    }

    private void OnClickGuitar()
    {
        ClickSound(SOUND_TYPE.GUITAR);
    }

    private void OnClickPanpipes()
    {
        ClickSound(SOUND_TYPE.PANPIPES);
    }

    private void OnClickElectric()
    {
        ClickSound(SOUND_TYPE.ELECTRIC);
    }

    private void ClickSound(SOUND_TYPE type)
    {
        SoundData data = Singleton<DataManager>.Instance.sound.GetSoundDataByType(type);

        // Stopping the previous demo first keeps two demos from playing over each other when
        // buttons are tapped quickly.
        if (m_coroutineDemoSound != null)
        {
            StopCoroutine(m_coroutineDemoSound);
        }
        
        m_coroutineDemoSound = StartCoroutine(PlayDemoSound(type));

        // The demo has already started, so an instrument that is not owned can still be heard.
        // Only an owned one (isGet) changes the stored selection and the markers.
        if (data.m_saveSoundData.isGet == false)
            return;

        Singleton<DataManager>.Instance.SetSoundType(type);
        SetSelectSoundIcon();
    }

    private void SetSelectSoundIcon()
    {
        // Exactly the marker equal to the stored sound type is active.
        m_objSelectXylophone.SetActive(Singleton<DataManager>.Instance.soundType == SOUND_TYPE.XYLOPHONE);
        m_objSelectPiano.SetActive(Singleton<DataManager>.Instance.soundType == SOUND_TYPE.PIANO);
        m_objSelectGuitar.SetActive(Singleton<DataManager>.Instance.soundType == SOUND_TYPE.GUITAR);
        m_objSelectPanpipes.SetActive(Singleton<DataManager>.Instance.soundType == SOUND_TYPE.PANPIPES);
        m_objSelectElectric.SetActive(Singleton<DataManager>.Instance.soundType == SOUND_TYPE.ELECTRIC);
    }

    private void SetSoundIcon()
    {
        // The index is cast to SOUND_TYPE, so m_arraySoundItems must follow the enum order.
        for (int i = 0, max = m_arraySoundItems.Length; i < max; i++)
        {
            m_arraySoundItems[i].SetData(Singleton<DataManager>.Instance.sound.GetSoundDataByType((SOUND_TYPE)i));
        }
    }

    private IEnumerator PlayDemoSound(SOUND_TYPE type)
    {
        // One WaitForSeconds is built once and reused for each step of the loop.
        WaitForSeconds wfs = new WaitForSeconds(0.2f);
        SoundManager.Instance.ResetBlockSound();

        // Five clear-effect sounds 0.2 seconds apart: they play at 0, 0.2, 0.4, 0.6 and 0.8
        // seconds, and the coroutine ends at about 1.0 second.
        for (int i = 0, count = 5; i < count; i++)
        {
            SoundManager.Instance.PlayClearEffectSound(type);
            yield return wfs;
        }

        // Clearing the field on normal completion means the next click has no finished coroutine
        // to stop.
        m_coroutineDemoSound = null;
    }

    private void SetTranslateText()
    {
        m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info17");
    }
}
