using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the player does, fresh each time, and drives it with the player's own commands.
public static class Game
{
	public static StringWriter Output; // what the game printed since it started

	public static DataManager Data => Singleton<DataManager>.Instance;

	// a fresh folder for a phone's saved data
	public static string NewDataDir() => Path.Combine(Path.GetTempPath(), "program-tests", Guid.NewGuid().ToString("N"));

	public static string Start(string dataDir = null, string language = "en_US.UTF-8")
	{
		Environment.SetEnvironmentVariable("LC_ALL", null);
		Environment.SetEnvironmentVariable("LANG", language);
		foreach (Type type in typeof(DataManager).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType == type))
				field.SetValue(null, null); // AdManager.instance and its kin
			if (type.BaseType is { IsGenericType: true } b && b.GetGenericTypeDefinition() == typeof(Singleton<>))
				b.GetField("m_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		}
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut(); // a new process starts signed out
		dataDir ??= NewDataDir();
		Output = new StringWriter();
		Console.SetOut(Output);
		UnityPlayer.Start(dataDir);
		UnityPlayer.RunSeconds(6f);
		return dataDir;
	}

	// past today's gift, if it is there, to the lobby
	public static string StartInLobby(string dataDir = null)
	{
		dataDir = Start(dataDir);
		if (Open<SceneDailyGifts>() != null)
			Do("tap SceneDailyGifts.m_btn_good", "tap SceneDailyGifts.m_btn_ok");
		return dataDir;
	}

	public static void Do(params string[] lines)
	{
		foreach (string line in lines)
			Program.Execute(line);
	}

	// from the lobby to a stage, opened by a shortcut, past the tutorials (they have their own test)
	public static void PlayStage(int theme, int stage)
	{
		PlayerPrefs.SetInt(DataManager.KEY_CLEAR_TUTORIAL_FIRST, 1);
		PlayerPrefs.SetInt(DataManager.KEY_CLEAR_TUTORIAL_SECOND, 1);
		ThemeData data = Data.stage.GetThemeDataByIndex(theme);
		data.saveData.isOpen = true;
		data.stages[stage - 1].stageSaveData.isOpen = true;
		Do("tap SceneLobby.m_btnPlay", "tap ThemeListItem#" + (theme - 101) + ".m_btnTheme", "tap StageListItemEntity#" + (stage - 1) + ".m_btnStage", "wait 2");
	}

	// drops every block of the map where it solves it
	public static void Solve(TableStage map)
	{
		foreach (TableBlock block in map.blocks.Where(b => b.putX >= 0))
			Do($"drop {block.index} {block.putX} {block.putY}");
		Do("wait 3");
	}

	public static T Open<T>() where T : Component => Program.Active<T>().FirstOrDefault(c => c.gameObject.activeInHierarchy);
}
