/*
 * Picks a board cell's sprite from its type and hides the cell when the type is EMPTY.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMapTile : MonoBehaviour {
	public Image m_imgTile;
	public Sprite[] m_arrayTileSprite;

	/// <summary>
	/// Sets the type of the tile image.
	/// </summary>
	public void SetTileImage(TableMapTile tableMapTile) {
		SetTileImage (tableMapTile.type, tableMapTile.x, tableMapTile.y);
	}

	public void SetTileImage(MAP_TILE_TYPE type, int x, int y) {
		gameObject.SetActive (type != MAP_TILE_TYPE.EMPTY);
		switch (type) {
		case MAP_TILE_TYPE.ENABLE:
			// ENABLE switches between sprites 0 and 1 by parity: (2,3) gives index 1 and (2,2)
			// gives index 0.
			m_imgTile.sprite = m_arrayTileSprite [(x + y) % 2];
			break;
		case MAP_TILE_TYPE.OBSTACLE_001:
			m_imgTile.sprite = m_arrayTileSprite [2];
			break;
		case MAP_TILE_TYPE.OBSTACLE_002:
			m_imgTile.sprite = m_arrayTileSprite [3];
			break;
		}
		// This runs for every type; an unmatched type keeps its previous sprite.
		m_imgTile.SetNativeSize ();
	}
}
