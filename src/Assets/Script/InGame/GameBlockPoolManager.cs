/*
 * Keeps a stack of hidden, inactive GameBlock instances loaded from Blocks/GameBlock. Start fills
 * it with 20, Push resets a block and parks it under m_transHide, and Pop hands one out active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBlockPoolManager : MonoSingleTon<GameBlockPoolManager> {
	
	public Transform m_transHide;

	private Stack<GameBlock> m_stackBlocks = new Stack<GameBlock>();

	void Start () {

		Create ();
	}

	private void Create ()
	{
		var o = Resources.Load<GameObject> ("Blocks/GameBlock");
		int limit = 20;
		for (int i = 0; i < limit; ++i) {
			GameBlock b = Instantiate (o).GetComponent<GameBlock> ();
			Push (b);
		}
	}

	public void Push (GameBlock block)
	{
		block.Release ();	//리셋 시키고 풀에 넣는다
		block.transform.SetParent (m_transHide);
		block.gameObject.SetActive (false);
		m_stackBlocks.Push (block);
	}

	public GameBlock Pop ()
	{
		// An empty stack first gets 20 new blocks, so the pool grows instead of running out.
		if (m_stackBlocks.Count == 0) {
			Create ();
		}

		var b = m_stackBlocks.Pop ();
		b.gameObject.SetActive (true);
		return b;
	}
}
