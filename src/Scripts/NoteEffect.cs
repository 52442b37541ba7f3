/*
 * Shows one of several note sprites. When OnCompleteAnimation is called, it passes itself to the
 * stored callback, if one is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NoteEffect : MonoBehaviour {

    public Image m_imgNote;
    public Sprite[] m_arraySpriteNote;

    UnityAction<NoteEffect> m_actionComplete;

    public void SetNoteSprite(int index)
    {
        // index must lie within m_arraySpriteNote.
        m_imgNote.sprite = m_arraySpriteNote[index];
        m_imgNote.SetNativeSize();
    }

    public void SetCompleteAction(UnityAction<NoteEffect> actionComplete)
    {
        m_actionComplete = actionComplete;
    }
    public void OnCompleteAnimation()
    {
        if(m_actionComplete != null)
        {
            m_actionComplete(this);
        }
    }
}
