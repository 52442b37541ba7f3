/*
 * Wraps one stage's identifiers and saved progress, loading its map table from Resources on the
 * first request and caching it for later calls.
 */
using UnityEngine;
using Newtonsoft.Json;

public class StageData
{
	public int index;
	public int themeIndex;

	public SaveStageData stageSaveData;

	private TableStage mapData;

	public StageData(int index, int themeIndex, SaveStageData stageSaveData)
	{
		this.index = index;
		this.themeIndex = themeIndex;
		this.stageSaveData = stageSaveData;
	}

	public TableStage GetMapData()
	{
		if(mapData == null)
		{
			// The path groups maps by themeIndex/100 and pads the stage index to three digits:
			// themeIndex 203 with index 7 loads Tables/Map/2/203/007.
			mapData = JsonConvert.DeserializeObject<TableStage>(Resources.Load<TextAsset>(string.Format("Tables/Map/{0}/{1}/{2:D3}", themeIndex / 100, themeIndex, index)).text);
		}

		return mapData;
	}

	public int GetBlockTileCount()
	{
		int count = 0;

		// Calling GetMapData in the loop header loads mapData before the body reads the field
		// directly.
		for(int i = 0, max = GetMapData().blocks.Length ; i < max; i++)
		{
			count += mapData.blocks[i].tiles.Length;
		}

		return count;
	}
}
