/*
 * Groups one game mode's themes and answers lookups over them: by theme index, by in-app index,
 * the current theme to play, and the number cleared. Each lookup scans themes linearly, so themes
 * must be assigned first.
 */
using System;
using UnityEngine;

public class ModeData 
{
	public int index;
	public MODE_TYPE type;

	public string translate;

	public ThemeData[] themes;

	public ModeData() { }

	public ModeData(MODE_TYPE type, TableMode tableData)
	{
		index = (int)type;
		this.type = type;
		this.translate = tableData.translate;

	}

	public ThemeData GetLastOpenTheme()
	{
		// Needs at least one theme; when none is open, the first theme is returned.
		ThemeData lastTheme = themes[0];

		for(int i = 0, max = themes.Length; i < max; i++)
		{
			if(themes[i].saveData.isOpen)
			{
				lastTheme = themes[i];

				// The first theme that is open but not cleared wins at once; if all open themes
				// are cleared, the last open one is returned.
				if(!themes[i].saveData.isClear)
				{
					return themes[i];
				}
			}
		}

		return lastTheme;
	}

	public ThemeData GetThemeDataByIndex(int index)
	{
		for(int i = 0, max = themes.Length; i < max; i++)
		{
			if(themes[i].index == index)
			{
				return themes[i];
			}
		}

		// Unlike the in-app lookup, a missing theme index is logged as an error before returning
		// null.
		Debug.LogError("No Theme // mode = " + type + " // theme Index" + index);
		return null;
	}

	public ThemeData GetThemeDataByInAppIndex(int inAppIndex)
	{
		for(int i = 0, max = themes.Length; i < max; i++)
		{
			if(themes[i].themeInfo.inapp == inAppIndex)
			{
				return themes[i];
			}
		}

		return null;
	}

	public int GetClearThemeCount()
	{
		int count = 0;

		for(int i = 0, max = themes.Length; i < max; i++)
		{
			if(themes[i].saveData.isClear)
			{
				count++;
			}
		}

		return count;
	}
}
