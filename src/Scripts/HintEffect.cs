/*
 * Flies pooled hint objects along a Bezier path from a fixed start point to a target, then returns
 * them to a hidden parent. Init must run first: it sets the start point and the visible parent and
 * creates two pooled hints. Pop creates two more whenever the pool is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class HintEffect : MonoBehaviour {

    Vector3 m_vec_from;  // 538,-410,0
    public BezierManager bezierManager;
    
    public Transform m_trans_hide;
    public Transform m_trans_show;

    Stack<Transform> m_stack_hint = new Stack<Transform>();

    public void Init()
    {
        SceneInGame scene = UIManager.Instance.GetCachedScene<SceneInGame>() as SceneInGame;
        m_vec_from = new Vector3(538, -410, 0F);
        m_trans_show = scene.m_transSelectBlock;
        for(int i = 0; i<2;i++)
        {
            CreateHint();
        }
    }

    public void ShowHintItem(Vector3 vec_to, UnityAction onComplete)
    {
        // The rows are jagged, with 3, 2 and 1 points, and only the first row is filled here, with
        // the start, control and end points.
        Vector3[][] path = new Vector3[3][];
        for (int i = 0; i < path.Length; i++)
        {
            path[i] = new Vector3[path.Length - i];
        }

        path[0][0] = m_vec_from;
        // The control point sits halfway up and, at random, at either the target's x or the
        // start's x, so the curve bends one of two ways.
        path[0][1] = new Vector3(Random.Range(0, 2) == 0 ? vec_to.x : m_vec_from.x, (vec_to.y + m_vec_from.y) / 2f, 0f);
        path[0][2] = vec_to;

        Transform target = Pop();
        bezierManager.MoveObject(target, path, 2f, () => {
            // The object goes back to the pool before onComplete runs.
            Push(target);
            if(onComplete != null)
            {
                onComplete();
            }
        });
    }

    void CreateHint()
    {
        GameObject objHint = Instantiate(Resources.Load<GameObject>("InGame/HintItem"));
        Push(objHint.transform);
    }
    void Push(Transform trans_target)
    {
        // Moving the object under the hidden parent is what takes it off screen between uses.
        trans_target.SetParent(m_trans_hide);
        trans_target.localScale = Vector3.one;
        m_stack_hint.Push(trans_target);
    }
    Transform Pop()
    {
        if(m_stack_hint.Count == 0)
        {
            for (int i = 0; i < 2; i++)
            {
                CreateHint();
            }
        }
        Transform trans_target = m_stack_hint.Pop();
        trans_target.SetParent(m_trans_show);
        trans_target.localPosition = Vector3.zero;
        trans_target.localScale = Vector3.one;
        return trans_target;
    }
}
