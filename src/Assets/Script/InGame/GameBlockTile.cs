/*
 * Controls how one block tile looks and which touch area it has. SetBlockTile picks the sprite by
 * color index from SpriteManager, then sets the tint, hint animation and touch area for the block
 * type. Release returns the tile to its defaults for reuse.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameBlockTile : MonoBehaviour {
	
	public Image m_imgTile;
	public GameObject m_objOutline;
	public GameObject m_objWaitArea;
	public GameObject m_objPutArea;
	public Animator m_animHint;

	public void Release ()
	{
		ChangeTouchArea (TOUCH_AREA_TYPE.WAIT);
		ChangeColor (Color.white);
		SetActiveOutLine (false);
		ChangeAlphaSpeed (1f);
	}

	public void SetBlockTile (int colorIndex, GameBlock.BLOCK_TYPE blockType)
	{
		m_imgTile.sprite = SpriteManager.Instance.m_arrayBlockTile [colorIndex];
		SetActiveOutLine (false);

		// NORMAL keeps whatever touch area the tile already had; the other types switch it.
		switch (blockType) {
		case GameBlock.BLOCK_TYPE.NORMAL:
			m_animHint.enabled = false;
			ChangeColor (Color.white);
			break;
		case GameBlock.BLOCK_TYPE.HINT:
			m_animHint.enabled = true;
			ChangeColor (new Color (1, 1, 1, 0.5f));
			ChangeTouchArea (TOUCH_AREA_TYPE.HINT);
			break;
		case GameBlock.BLOCK_TYPE.SHADOW_BLACK:
			m_animHint.enabled = false;
			ChangeColor (new Color (0, 0, 0, 0.15f));
			ChangeTouchArea (TOUCH_AREA_TYPE.SHADOW);
			break;
		case GameBlock.BLOCK_TYPE.SHADOW_ALPHA:
			m_animHint.enabled = false;
			ChangeColor (new Color (1, 1, 1, 0.3f));
			ChangeTouchArea (TOUCH_AREA_TYPE.SHADOW);
			break;
		}
	}

	public enum TOUCH_AREA_TYPE
	{
		SHADOW,
		HINT,
		WAIT,
		PUT_MAP,
	}

	/// <summary>
	/// Only WAIT and PUT_MAP have objects, so SHADOW and HINT turn both areas off.
	/// </summary>
	public void ChangeTouchArea (TOUCH_AREA_TYPE type)
	{
		m_objWaitArea.SetActive (type == TOUCH_AREA_TYPE.WAIT);
		m_objPutArea.SetActive (type == TOUCH_AREA_TYPE.PUT_MAP);
	}

	public void ChangeColor (Color color)
	{
		m_imgTile.color = color;
	}

	public void SetActiveOutLine (bool isActive)
	{
		m_objOutline.SetActive (isActive);
	}

	/// <summary>
	/// Sets the hint Animator's playback speed; Release puts it back to 1.
	/// </summary>
	public void ChangeAlphaSpeed (float speed)
	{
		m_animHint.speed = speed;
	}
}
