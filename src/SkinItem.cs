/*
 * Displays one skin entry. SetData stores the skin, picks which lock, unlock, piece-effect or
 * unlock-effect object to show, writes the collected and total piece counts, and sets the
 * translated name. A null skin sets only the name and leaves the icons and counts unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour 
{
    public GameObject m_objLock;

    public GameObject m_objUnlock;

    public GameObject m_objGetPiece;

    public GameObject m_objUnlockEffect;

    public Text m_textPieces;

    public Text m_textPiecesEffect;

    public Text m_textName;

    SkinData m_skinData;

    public void SetData(SkinData skinData)
    {
        // m_skinData keeps any earlier skin, so after a non-null call the name shown here is still
        // that earlier skin's name.
        if (skinData == null)
        {
            SetText();
            return;
        }

        m_skinData = skinData;
        SetIcon();
        SetPieces();
        SetText();
    }

    void SetIcon()
    {
        // The effect plays once. It shows the piece effect if the skin is not yet owned, or the
        // unlock effect if it is, and hides both static states. Clearing the flag makes the next
        // SetData show the plain lock or unlock state.
        if (m_skinData.isShowGetEffect == true)
        {
            SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_MYPAGE_ITEM);
            m_objGetPiece.SetActive(!m_skinData.isGet);
            m_objUnlockEffect.SetActive(m_skinData.isGet);
            m_objLock.SetActive(false);
            m_objUnlock.SetActive(false);
            m_skinData.isShowGetEffect = false;
        }
        else
        {
            m_objGetPiece.SetActive(false);
            m_objUnlockEffect.SetActive(false);
            m_objLock.SetActive(!m_skinData.isGet);
            m_objUnlock.SetActive(m_skinData.isGet);
        }
    }

    void SetPieces()
    {
        // With 2 enabled pieces out of 5, both texts read "2/5".
        m_textPieces.text = string.Format("{0}/{1}", m_skinData.GetEnablePieceCount(), m_skinData.skinPieces.Count);
        m_textPiecesEffect.text = string.Format("{0}/{1}", m_skinData.GetEnablePieceCount(), m_skinData.skinPieces.Count);
    }

    void SetText()
    {
        m_textName.text = GetSkinName();
    }

    string GetSkinName()
    {
        if (m_skinData == null)
        {
            return TranslateManager.Instance.GetTranslateText("Info_page3");
        }

        switch (m_skinData.type)
        {
            case SKIN_TYPE.SKYBLUE:
                return TranslateManager.Instance.GetTranslateText("Info23");
            case SKIN_TYPE.GREEN:
                return TranslateManager.Instance.GetTranslateText("Info24");
            case SKIN_TYPE.VIOLET:
                return TranslateManager.Instance.GetTranslateText("Info25");
        }

        // Any type other than these three falls back to the same text as a null skin.
        return TranslateManager.Instance.GetTranslateText("Info_page3");
    }
}
