/*
 * Displays one sound entry: its lock state and its translated name. While isShowGetEffect is set,
 * SetIcon plays a sound, shows the unlock effect and clears the flag. CompleteUnLockAnimation then
 * calls SetIcon again, which now shows the plain lock or unlock state.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundItem : MonoBehaviour 
{
    public GameObject m_objUnlock;

    public GameObject m_objLock;

    public GameObject m_objUnlockEffect;

    public Text m_textName;

    SoundData m_sound;

    public void SetData(SoundData sound)
    {
        m_sound = sound;

        SetIcon();
        SetText();
    }

    void SetIcon()
    {
        if (m_sound.isShowGetEffect == true)
        {
            SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_MYPAGE_ITEM);
            // In this branch the lock and unlock objects keep their previous state.
            m_objUnlockEffect.SetActive(true);
            m_sound.isShowGetEffect = false;
        }
        else
        {
            m_objUnlockEffect.SetActive(false);
            // One of the unlock or lock objects is shown, depending on the saved isGet value.
            m_objUnlock.SetActive(!m_sound.isShowGetEffect && m_sound.m_saveSoundData.isGet);
            m_objLock.SetActive(!m_sound.isShowGetEffect && !m_sound.m_saveSoundData.isGet);
        }
    }

    public void CompleteUnLockAnimation()
    {
        SetIcon();
    }

    void SetText()
    {
        m_textName.text = GetSoundName();
    }

    string GetSoundName()
    {
        switch (m_sound.m_tableSoundData.sound)
        {
            case SOUND_TYPE.PANPIPES:
                return TranslateManager.Instance.GetTranslateText("Info18");
            case SOUND_TYPE.XYLOPHONE:
                return TranslateManager.Instance.GetTranslateText("Info19");
            case SOUND_TYPE.PIANO:
                return TranslateManager.Instance.GetTranslateText("Info20");
            case SOUND_TYPE.GUITAR:
                return TranslateManager.Instance.GetTranslateText("Info21");
            case SOUND_TYPE.ELECTRIC:
                return TranslateManager.Instance.GetTranslateText("Info22");
            default:
                // Sound types not listed here get an empty name.
                return string.Empty;
        }
    }
}
