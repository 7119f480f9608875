// Stand-in for Google Play Games' ISavedGameMetadata (GooglePlayGames.BasicApi.SavedGame): the saved game's times.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public interface ISavedGameMetadata
    {
        DateTime LastModifiedTimestamp { get; }

        TimeSpan TotalTimePlayed { get; }
    }
}
