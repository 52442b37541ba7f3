// Stand-in for Google Play Games (GooglePlayGames): sign-in succeeds, achievements print, saved games are files under persistentDataPath.
using System;
using System.IO;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }

	public class PlayGamesClientConfiguration
	{
		public bool EnableSavedGames { get; private set; }

		public class Builder
		{
			bool m_savedGames;
			public Builder EnableSavedGames() { m_savedGames = true; return this; }
			public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { EnableSavedGames = m_savedGames }; }
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SavedGameRequestStatus { Success = 1, AuthenticationError = -3 }

	public enum ConflictResolutionStrategy { UseLongestPlaytime }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
		string Description { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }

		public class Builder
		{
			string m_description;
			public Builder WithUpdatedDescription(string description) { m_description = description; return this; }
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate { UpdatedDescription = m_description }; }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		static PlayGamesClientConfiguration s_config = new PlayGamesClientConfiguration.Builder().Build();

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		bool m_authenticated;

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) { s_config = configuration; }
		public static PlayGamesPlatform Activate() { return Instance; }

		public void Authenticate(Action<bool> callback)
		{
			m_authenticated = true;
			Console.WriteLine("gpgs: signed in");
			callback(true);
		}

		public bool IsAuthenticated() { return m_authenticated; }

		public void SignOut()
		{
			m_authenticated = false;
			Console.WriteLine("gpgs: signed out");
		}

		public void ShowAchievementsUI() { Console.WriteLine("gpgs: achievements shown"); }

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (m_authenticated) Console.WriteLine($"gpgs: achievement {achievementID} {progress}");
			callback(m_authenticated);
		}

		public ISavedGameClient SavedGame { get { return s_config.EnableSavedGames ? new FileSavedGameClient() : null; } }

		// One saved game = one JSON file (description and data) under persistentDataPath/GooglePlayGames.
		class SavedGameFile : ISavedGameMetadata
		{
			public string Filename { get; set; }
			public string Description { get; set; }
			public byte[] Data { get; set; }
		}

		class FileSavedGameClient : ISavedGameClient
		{
			static string PathOf(string filename) { return Path.Combine(Application.persistentDataPath, "GooglePlayGames", filename + ".json"); }

			static SavedGameFile Read(string filename)
			{
				string path = PathOf(filename);
				return File.Exists(path) ? JsonConvert.DeserializeObject<SavedGameFile>(File.ReadAllText(path)) : new SavedGameFile { Filename = filename, Description = string.Empty, Data = new byte[0] };
			}

			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback)
			{
				if (!Instance.m_authenticated) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
				SavedGameFile file = Read(filename);
				completedCallback(SavedGameRequestStatus.Success, new SavedGameFile { Filename = file.Filename, Description = file.Description });
			}

			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				if (!Instance.m_authenticated) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
				completedCallback(SavedGameRequestStatus.Success, Read(metadata.Filename).Data);
			}

			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				if (!Instance.m_authenticated) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
				SavedGameFile file = new SavedGameFile { Filename = metadata.Filename, Description = updateForMetadata.UpdatedDescription ?? metadata.Description, Data = updatedBinaryData };
				Directory.CreateDirectory(Path.GetDirectoryName(PathOf(file.Filename)));
				File.WriteAllText(PathOf(file.Filename), JsonConvert.SerializeObject(file));
				Console.WriteLine($"gpgs: saved game {file.Filename} \"{file.Description}\"");
				callback(SavedGameRequestStatus.Success, new SavedGameFile { Filename = file.Filename, Description = file.Description });
			}
		}
	}
}
