// Stand-in for Google Play Games' saved-game service: each saved game is a file in persistentDataPath/cloud; callbacks run at once; every request fails with AuthenticationError while signed out.
using System;
using System.IO;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class LocalSavedGameClient : ISavedGameClient
    {
        readonly PlayGamesPlatform platform;

        internal LocalSavedGameClient(PlayGamesPlatform platform)
        {
            this.platform = platform;
        }

        static string PathOf(string filename)
        {
            string folder = Path.Combine(Application.persistentDataPath, "cloud");
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, filename);
        }

        /// <summary>
        /// source and resolutionStrategy are ignored, unlike in Play Games: each name maps to one
        /// local file, so there is no cache to choose or conflict to resolve.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!platform.IsAuthenticated())
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            callback(SavedGameRequestStatus.Success, new LocalSavedGameMetadata(filename, PathOf(filename), true));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            LocalSavedGameMetadata game = metadata as LocalSavedGameMetadata;
            if (!platform.IsAuthenticated())
            {
                completedCallback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (game == null || !game.IsOpen)
            {
                completedCallback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            completedCallback(SavedGameRequestStatus.Success, File.Exists(game.path) ? File.ReadAllBytes(game.path) : new byte[0]);
        }

        /// <summary>Writes the data and closes the opened game; the callback gets the saved game's new metadata.</summary>
        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            LocalSavedGameMetadata game = metadata as LocalSavedGameMetadata;
            if (!platform.IsAuthenticated())
            {
                callback(SavedGameRequestStatus.AuthenticationError, null);
                return;
            }
            if (game == null || !game.IsOpen)
            {
                callback(SavedGameRequestStatus.BadInputError, null);
                return;
            }
            File.WriteAllBytes(game.path, updatedBinaryData);
            game.IsOpen = false;
            // The update's description is only logged and never stored with the save, unlike in
            // Play Games.
            Debug.Log("[PlayGames] saved game " + game.filename + " committed: " + updateForMetadata.UpdatedDescription + ", played time " + updateForMetadata.UpdatedPlayedTime);
            callback(SavedGameRequestStatus.Success, new LocalSavedGameMetadata(game.filename, game.path, false));
        }

        public void Delete(ISavedGameMetadata metadata)
        {
            LocalSavedGameMetadata game = metadata as LocalSavedGameMetadata;
            if (game != null && platform.IsAuthenticated())
            {
                // The file is removed only while signed in; signed out, the call does nothing and
                // reports nothing.
                File.Delete(game.path);
            }
        }
    }

    internal class LocalSavedGameMetadata : ISavedGameMetadata
    {
        internal readonly string filename;
        internal readonly string path;

        internal LocalSavedGameMetadata(string filename, string path, bool isOpen)
        {
            this.filename = filename;
            this.path = path;
            IsOpen = isOpen;
        }

        internal bool IsOpen { get; set; }

        /// <summary>The file's last write time; DateTime.MinValue while nothing was saved.</summary>
        public DateTime LastModifiedTimestamp
        {
            get { return File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue; }
        }

        /// <summary>Always zero: the played time of a commit is only logged.</summary>
        public TimeSpan TotalTimePlayed
        {
            get { return TimeSpan.Zero; }
        }

        public override string ToString()
        {
            return "SavedGame " + filename + (IsOpen ? " (open)" : "");
        }
    }
}
