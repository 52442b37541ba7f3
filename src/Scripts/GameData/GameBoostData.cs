/*
 * Holds the ad settings used at run time: a play-count threshold, two arrays of ad types, and a
 * list of in-house ads, each pairing a link with a ready-made sprite. The one-argument constructor
 * builds the in-house sprites from images bundled in Resources. SetConfigData rebuilds them from
 * image bytes cached on disk, matched to the table by file name.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class GameBoostData
{
	public int adshowplaycount;
	public GAMEBOOST_AD_TYPE[] mediationArray;
	public GAMEBOOST_AD_TYPE[] videomediArray;

	public GameBoostInHouseData[] androad;
	public GameBoostInHouseData[] iosad;

	public GameBoostData() { }

	public GameBoostData(TableGameBoost tableData)
	{
		adshowplaycount = tableData.adshowplaycount;
		mediationArray = tableData.mediationArray;
		videomediArray = tableData.videomediArray;

		androad = new GameBoostInHouseData[tableData.androad.Length];
		for(int i = 0, max = androad.Length; i < max; i++)
		{
			androad[i] = new GameBoostInHouseData();

			androad[i].adlink = tableData.androad[i].adlink;

			// The Resources path keeps only the text before the first dot of the file name, so
			// "banner.png" loads "InHouse/banner".
			Texture2D tex = Resources.Load<Texture2D>(string.Format("InHouse/{0}", tableData.androad[i].fileName.Split('.')[0]));

			// The sprite covers the whole texture, with its pivot at the center.
			androad[i].adimgSprite = Sprite.Create(tex, new Rect(Vector2.zero, new Vector2(tex.width, tex.height)), new Vector2(0.5f, 0.5f));
		}
	}

	public void SetConfigData(TableGameBoost tableData, List<GameBoostSaveData> listSaveData)
	{
		adshowplaycount = tableData.adshowplaycount;
		mediationArray = tableData.mediationArray;
		videomediArray = tableData.videomediArray;

		androad = new GameBoostInHouseData[tableData.androad.Length];
		for(int i = 0, max = androad.Length; i < max; i++)
		{
			androad[i] = new GameBoostInHouseData();

			androad[i].adlink = tableData.androad[i].adlink;

			GameBoostSaveData saveData = GetSaveDataByFileName(listSaveData, tableData.androad[i].fileName);

			// When no cached entry matches, the sprite wraps this blank 10x10 texture; otherwise
			// LoadImage resizes it to the decoded image.
			Texture2D tex = new Texture2D(10, 10);
			if(saveData != null)
			{
				tex.LoadImage(saveData.texture);
			}

			androad[i].adimgSprite = Sprite.Create(tex, new Rect(Vector2.zero, new Vector2(tex.width, tex.height)), new Vector2(0.5f, 0.5f));
		}
	}

	private GameBoostSaveData GetSaveDataByFileName(List<GameBoostSaveData> listSaveData, string fileName)
	{
		// Linear search that returns the first entry whose file name matches exactly, or null when
		// there is none.
		for(int i = 0, max = listSaveData.Count; i < max; i++)
		{
			if(listSaveData[i].fileName == fileName)
			{
				return listSaveData[i];
			}
		}

		return null;
	}
}

public class GameBoostInHouseData
{
	public string adlink;
	public Sprite adimgSprite;

	public GameBoostInHouseData() { }
}
