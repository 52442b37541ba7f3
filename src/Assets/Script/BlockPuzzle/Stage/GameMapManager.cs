/*
 * Builds and moves a 9-by-8 board made of three overlapping layers: two outline layers and one
 * tile layer, each made from prefab instances placed on a grid. Init must run first, because it
 * takes the parent transforms from the cached in-game scene and creates every cell. SetMapData
 * then changes each tile's image and hides its outlines where the table marks the cell empty.
 * SetMapPosition stores the even/odd flag and moves the map off-screen. ShowStartEffect reads that
 * flag and slides the map in from the left. All three jagged arrays are indexed [x][y], the same
 * way cell positions are worked out.
 */
using UnityEngine;

public class GameMapManager : MonoBehaviour {
	private Transform m_transMap;
	private Transform m_transOutLineFirst;
	private Transform m_transOutLineSecond;
	private Transform m_transMapTile;

	private TweenPosition m_twpMap;

	/// <summary>
	/// Set only by SetMapPosition and read only by ShowStartEffect; if never set it stays false,
	/// which picks the odd position.
	/// </summary>
	private bool m_isEven;

	/// <summary>
	/// Filled by CreateTiles as 9 columns of 8 cells; SetMapData reads all three arrays with the
	/// same indices.
	/// </summary>
	private GameObject[][] m_arrayOutLineFirst;
	private GameObject[][] m_arrayOutLineSecond;
	private GameMapTile[][] m_arrayMapTiles;

	public void Init() {
		// Every other method uses the fields set here, so Init must be called before any of them.
		SceneInGame sceneInGame = MonoSingleTon<UIManager>.Instance.GetCachedScene<SceneInGame>() as SceneInGame;
		m_transMap = sceneInGame.m_transMap;
		m_transOutLineFirst = sceneInGame.m_transOutLineFirst;
		m_transOutLineSecond = sceneInGame.m_transOutLineSecond;
		m_transMapTile = sceneInGame.m_transMapTile;


		m_twpMap = m_transMap.GetComponent<TweenPosition> ();

		CreateTiles ();
	}

	///show effect
	public void ShowStartEffect() {
		// Only x changes during the slide: the map moves from x -1200 to the target, keeping the
		// target's y.
		Vector3 toPos = (m_isEven == true) ? BaseData.map_even_position : BaseData.map_odd_position;
		Vector3 fromPos = new Vector3 (-1200, toPos.y, 0);
		m_twpMap.m_from = fromPos;
		m_twpMap.m_to = toPos;
		m_twpMap.Play ();
		// When the tween finishes, the local position is set straight to the target.
		m_twpMap.m_action_complete = () => {
			m_transMap.localPosition = toPos;
		};
	}

	///create tile
	private void CreateTiles() {
		//초기화
		GameObject objTileOutLineFirst = Resources.Load<GameObject>("Blocks/TileOutLineFirst");
		GameObject objTileOutLineSecond = Resources.Load<GameObject>("Blocks/TileOutlineSecond");
		GameObject objGameMapTile = Resources.Load<GameObject>("Blocks/GameMapTile");

		// The outer size of 9 must match listCount below, or the loop runs past the end of the
		// arrays.
		m_arrayOutLineFirst = new GameObject[9][];
		m_arrayOutLineSecond = new GameObject[9][];
		m_arrayMapTiles = new GameMapTile[9][];

		//생성
		int listCount = 9;
		int subListCount = 8;
		for (int outLineListIndex = 0; outLineListIndex < listCount; outLineListIndex++) {
			m_arrayOutLineFirst [outLineListIndex] = new GameObject[subListCount];
			m_arrayOutLineSecond [outLineListIndex] = new GameObject[subListCount];
			m_arrayMapTiles [outLineListIndex] = new GameMapTile[subListCount];
			for (int outLineSubListIndex = 0; outLineSubListIndex < subListCount; outLineSubListIndex++) {
				// Each cell gets one instance of each prefab, kept in parallel arrays under three
				// separate parents.
				m_arrayOutLineFirst [outLineListIndex] [outLineSubListIndex] = Instantiate<GameObject> (objTileOutLineFirst);
				m_arrayOutLineSecond [outLineListIndex] [outLineSubListIndex] = Instantiate<GameObject> (objTileOutLineSecond);
				m_arrayMapTiles [outLineListIndex] [outLineSubListIndex] = Instantiate<GameObject> (objGameMapTile).GetComponent<GameMapTile> ();

				m_arrayOutLineFirst [outLineListIndex] [outLineSubListIndex].transform.SetParent (m_transOutLineFirst);
				m_arrayOutLineSecond [outLineListIndex] [outLineSubListIndex].transform.SetParent (m_transOutLineSecond);
				m_arrayMapTiles [outLineListIndex] [outLineSubListIndex].transform.SetParent (m_transMapTile);

				m_arrayOutLineFirst [outLineListIndex] [outLineSubListIndex].transform.localScale = Vector3.one;
				m_arrayOutLineSecond [outLineListIndex] [outLineSubListIndex].transform.localScale = Vector3.one;
				m_arrayMapTiles [outLineListIndex] [outLineSubListIndex].transform.localScale = Vector3.one;

				// Example: cell [2][3] is placed at (2*map_tile_size_x, 3*map_tile_size_y), so all
				// three layers line up cell for cell.
				m_arrayOutLineFirst [outLineListIndex] [outLineSubListIndex].transform.localPosition = 
					new Vector3 (BaseData.map_tile_size_x * outLineListIndex, BaseData.map_tile_size_y * outLineSubListIndex, 0);
				m_arrayOutLineSecond [outLineListIndex] [outLineSubListIndex].transform.localPosition = 
					new Vector3 (BaseData.map_tile_size_x * outLineListIndex, BaseData.map_tile_size_y * outLineSubListIndex, 0);
				m_arrayMapTiles [outLineListIndex] [outLineSubListIndex].transform.localPosition = 
					new Vector3 (BaseData.map_tile_size_x * outLineListIndex, BaseData.map_tile_size_y * outLineSubListIndex, 0);

				//기본 이미지 설정
				m_arrayMapTiles[outLineListIndex][outLineSubListIndex].SetTileImage(MAP_TILE_TYPE.ENABLE, outLineListIndex, outLineSubListIndex);
			}
		}
	}

	public void SetMapData(TableMapTile[][] arrayMap) {
		// The loops follow the table's own sizes, so arrayMap can be at most 9 by 8; cells it
		// doesn't cover keep their current state.
		int outLineFirstListCount = arrayMap.Length;
		for (int outLineFirstListIndex = 0; outLineFirstListIndex < outLineFirstListCount; outLineFirstListIndex++) {
			int outLineFirstSubListCount = arrayMap [outLineFirstListIndex].Length;
			for (int outLineFirstSubListIndex = 0; outLineFirstSubListIndex < outLineFirstSubListCount; outLineFirstSubListIndex++) {
				//타일 컴포넌트 가져옴
				GameMapTile mapTileComponent = m_arrayMapTiles[outLineFirstListIndex][outLineFirstSubListIndex];
				// The array slot comes from the loop indices, but the checkerboard sprite uses the
				// table's own x and y.
				mapTileComponent.SetTileImage (arrayMap [outLineFirstListIndex] [outLineFirstSubListIndex]);

				//외각선 컴포넌트 가져옴
				GameObject objOutLineFirstComponent = m_arrayOutLineFirst[outLineFirstListIndex][outLineFirstSubListIndex];
				// Both outlines are shown for any non-EMPTY cell, matching the tile, which hides
				// itself for EMPTY.
				objOutLineFirstComponent.SetActive(arrayMap[outLineFirstListIndex][outLineFirstSubListIndex].type != MAP_TILE_TYPE.EMPTY);

				//외각선 컴포넌트 가져옴
				GameObject objOutLineSecondComponent = m_arrayOutLineSecond[outLineFirstListIndex][outLineFirstSubListIndex];
				objOutLineSecondComponent.SetActive(arrayMap[outLineFirstListIndex][outLineFirstSubListIndex].type != MAP_TILE_TYPE.EMPTY);
			}
		}
	}

	public void SetMapPosition(bool isEven) {
		m_isEven = isEven;
		// Moves the map to the same off-screen x that ShowStartEffect starts from; y stays 0 until
		// the tween runs.
		m_transMap.localPosition = new Vector3 (-1200, 0, 0);
	}
}
