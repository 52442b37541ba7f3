/*
 * Fetches the ad configuration and keeps a disk cache of in-house ad images in step with it. Init
 * starts one coroutine that first applies the table bundled in Resources, then requests the remote
 * table and loads the cached list from save.data. Only if the download succeeded and the cache
 * differs does it prune stale images, download missing ones and rewrite the cache. It then hands
 * the table and cache to GameBoostData.SetConfigData. If the request fails, the bundled defaults
 * stay in effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class GameBoostManager : MonoBehaviour
{
	private string configURL = "http://adconfig.example/config/?cfg=YOUR_CONFIG_ID";

	private string savepath;

	private TableGameBoost tableData;
	private List<GameBoostSaveData> listSaveData;

	private bool isSuccessDownConfig;

	private void Awake()
	{
		savepath = string.Format("{0}/{1}/save.data", Application.persistentDataPath, "GameBoost");

		// Keeps the manager alive across scene loads so that destroying the object does not stop
		// the running coroutine.
		DontDestroyOnLoad(gameObject);
	}

	public void Init()
	{
		StartCoroutine(StartGameBoost());
	}

	private IEnumerator StartGameBoost()
	{
		// Runs first so DataManager holds usable ads even if the network step below fails or is
		// slow.
		SetDefaultValue();

		yield return StartCoroutine(GetConfigData());

		// Loaded after the download so that the comparison below is made against the freshly
		// received tableData.
		GetSavedData();

		if(isSuccessDownConfig)
		{
			if(!IsSameAsSavedData())
			{
				RemoveNonDataAtSaveData();

				// Failed image downloads are skipped, so the cache can still be short. The count
				// check in IsSameAsSavedData then fails and starts another attempt the next time
				// this coroutine runs.
				yield return StartCoroutine(DownLoadNonSaveData());

				SaveInHouseData();
			}

			SetConfigData();
		}
	}

	private void SetDefaultValue()
	{
		TextAsset defaultData = Resources.Load<TextAsset>("Tables/gameboost");

		tableData = JsonConvert.DeserializeObject<TableGameBoost>(defaultData.text);
		tableData.SetFileName();

		DataManager.Instance.gameboost.gameboostData = new GameBoostData(tableData);
	}

	private IEnumerator GetConfigData()
	{
		WWW www = new WWW(configURL);

		yield return www;

		if(string.IsNullOrEmpty(www.error))
		{
			tableData = JsonConvert.DeserializeObject<TableGameBoost>(www.text);
			tableData.SetFileName();

			isSuccessDownConfig = true;
		}
		else
		{
			isSuccessDownConfig = false;
		}
		www.Dispose();
		
	}

	private void GetSavedData()
	{
		string readData = FileInOut.ReadFile(savepath, true);

		if(string.IsNullOrEmpty(readData))
		{
			listSaveData = new List<GameBoostSaveData>();
		}
		else
		{
			listSaveData = JsonConvert.DeserializeObject<List<GameBoostSaveData>>(readData);
		}
	}

	private void SaveInHouseData()
	{
		string saveData = JsonConvert.SerializeObject(listSaveData);

		FileInOut.WriteFile(savepath, saveData, true);
	}

	private void RemoveNonDataAtSaveData()
	{
		// Walks backward so that RemoveAt does not shift an unvisited entry into the slot just
		// checked.
		for(int i = listSaveData.Count - 1; i >= 0; i--)
		{
			if(!IsContainConfigData(listSaveData[i].fileName))
			{
				listSaveData.RemoveAt(i);
			}
		}
	}

	private IEnumerator DownLoadNonSaveData()
	{
		List<TableGameBoostInHouse> listNotSavedData = new List<TableGameBoostInHouse>();

		for(int i = 0, max = tableData.androad.Length; i < max; i++)
		{
			if(!IsContainSaveFile(tableData.androad[i].fileName))
			{
				listNotSavedData.Add(tableData.androad[i]);
			}
		}

		for(int i = 0, max = listNotSavedData.Count; i < max; i++)
		{
			WWW www = new WWW(listNotSavedData[i].adimgurl);

			yield return www;

			if(string.IsNullOrEmpty(www.error))
			{
				listSaveData.Add(new GameBoostSaveData(listNotSavedData[i].fileName, www.bytes));
			}
			www.Dispose();
		}

	}

	private void SetConfigData()
	{
		DataManager.Instance.gameboost.gameboostData.SetConfigData(tableData, listSaveData);
	}

	/// <summary>
	/// No work is needed only when the counts are equal and every config file name is present in
	/// the cache. For example, 3 config ads and 3 cached files with one differing name returns
	/// false inside the loop.
	/// </summary>
	private bool IsSameAsSavedData()
	{
		if(listSaveData.Count != tableData.androad.Length)
		{
			return false;
		}

		for(int i = 0, max = tableData.androad.Length; i < max; i++)
		{
			if(!IsContainSaveFile(tableData.androad[i].fileName))
			{
				return false;
			}
		}

		return true;
	}

	private bool IsContainSaveFile(string fileName)
	{
		for(int i = 0, max = listSaveData.Count; i < max; i++)
		{
			if(listSaveData[i].fileName == fileName)
			{
				return true;
			}
		}

		return false;
	}

	private bool IsContainConfigData(string fileName)
	{
		for(int i = 0, max = tableData.androad.Length; i < max; i++)
		{
			if(tableData.androad[i].fileName == fileName)
			{
				return true;
			}
		}

		return false;
	}
}
