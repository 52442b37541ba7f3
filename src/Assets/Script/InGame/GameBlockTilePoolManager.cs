/*
 * Pools two kinds of tile, both parked under m_transHide. GameBlockTile instances are made 20 at
 * Start and 20 more whenever Pop finds the stack empty. TutorialTile instances are made in batches
 * of 5 only when PopTutorialTile finds none. Pushed block tiles are set to the WAIT touch area and
 * deactivated, and popped ones are reactivated. Tutorial tiles are only reparented on push and
 * returned as they are on pop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameBlockTilePoolManager : MonoSingleTon<GameBlockTilePoolManager> {

	public Transform m_transHide;

	private Stack<GameBlockTile> m_stackBlockTiles = new Stack<GameBlockTile>();
	private Stack<TutorialTile> m_stackTutorialTiles = new Stack<TutorialTile>();

	void Start ()
	{
		Create ();
	}

	private void Create ()
	{
		var o = Resources.Load<GameObject> ("Blocks/GameBlockTile");
		int limit = 20;
		for (int i = 0; i < limit; ++i) {
			GameBlockTile t = Instantiate (o).GetComponent<GameBlockTile> ();
			Push (t);
		}
	}

	public void Push (GameBlockTile blockTile)
	{
		blockTile.ChangeTouchArea (GameBlockTile.TOUCH_AREA_TYPE.WAIT);
		blockTile.transform.SetParent (m_transHide);
		blockTile.gameObject.SetActive (false);
		m_stackBlockTiles.Push (blockTile);
	}

	public GameBlockTile Pop ()
	{
		if (m_stackBlockTiles.Count == 0) {
			Create ();
		}

		var t = m_stackBlockTiles.Pop ();
		t.gameObject.SetActive (true);
		return t;
	}

	//튜토리얼용 타일
	private void CreateTutorialTile ()
	{
		var o = Resources.Load<GameObject> ("Tutorial/TutorialTile");
		int limit = 5;
		for (int i = 0; i < limit; ++i) {
			TutorialTile t = Instantiate (o).GetComponent<TutorialTile> ();
			PushTutorialTile (t);
		}
	}

	public void PushTutorialTile (TutorialTile tutorialTile)
	{
		tutorialTile.transform.SetParent (m_transHide);
		m_stackTutorialTiles.Push (tutorialTile);
	}

	public TutorialTile PopTutorialTile ()
	{
		// No tutorial tiles exist until the first pop, which creates five.
		if (m_stackTutorialTiles.Count == 0) {
			CreateTutorialTile ();
		}

		var t = m_stackTutorialTiles.Pop ();
		return t;
	}
}
