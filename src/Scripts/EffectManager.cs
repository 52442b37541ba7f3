/*
 * Pools note effects. Idle effects wait on a stack under m_transHide. PopNote moves one under the
 * in-game scene's effect transform, and each effect is handed back through PushNote, which is
 * registered as its completion action. Init must run first, after the in-game scene is cached, to
 * set that parent and create five effects.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;


public class EffectManager : MonoSingleTon<EffectManager> {
    
    [Header("Note Hide Trans")]
    public Transform m_transHide;

    Transform m_transShow;

    Stack<NoteEffect> m_stackNote = new Stack<NoteEffect>();
    List<int> m_listNoteIndex = new List<int>();

    public void Init()
    {
        SceneInGame scene = UIManager.Instance.GetCachedScene<SceneInGame>() as SceneInGame;
        m_transShow = scene.m_transEffect;
        for (int i = 0; i < 5; i++)
        {
            CreateNote();
        }
    }

    void CreateNote()
    {
        GameObject obj = Resources.Load<GameObject>("Effects/NoteEffect");
        NoteEffect noteEffect = Instantiate(obj).GetComponent<NoteEffect>();
        noteEffect.SetCompleteAction(PushNote);
        PushNote(noteEffect);
    }
    void PushNote(NoteEffect note)
    {
        note.transform.SetParent(m_transHide);
        m_stackNote.Push(note);
    }
    NoteEffect PopNote()
    {
        // An empty pool grows by one effect instead of failing.
        if(m_stackNote.Count == 0)
        {
            CreateNote();
        }
        NoteEffect note = m_stackNote.Pop();
        note.transform.SetParent(m_transShow);
        // Scale is reset after reparenting because the parent's scale would otherwise distort the
        // effect.
        note.transform.localScale = Vector3.one;

        return note;
    }

    public void ShowNoteEffect(Vector3 position)
    {
        NoteEffect eff = PopNote();
        eff.transform.position = position;
        // Keeps the world x and y but zeroes local z, so the effect lies in the show parent's
        // plane.
        Vector3 v = eff.transform.localPosition;
        v.z = 0;
        eff.transform.localPosition = v;

        eff.SetNoteSprite(GetNoteIndex());
    }

    int GetNoteIndex()
    {
        // Sprite indices are dealt without repeats. Each of 0 to 3 comes out once before the list
        // refills, for example 2, 0, 3, 1 and then a new round.
        if(m_listNoteIndex.Count == 0)
        {
            for (int i = 0; i < 4; i++)
            {
                m_listNoteIndex.Add(i);
            }
        }
        int index = m_listNoteIndex[UnityEngine.Random.Range(0, m_listNoteIndex.Count)];
        m_listNoteIndex.Remove(index);
        return index;
    }
}
