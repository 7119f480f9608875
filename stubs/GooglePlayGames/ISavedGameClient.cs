// Stand-in for Google Play Games' ISavedGameClient (GooglePlayGames.BasicApi.SavedGame): the saved-game calls src makes.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// Only four calls are declared; Play Games' interface also has FetchAllSavedGames,
    /// ShowSelectSavedGameUI and others.
    /// </summary>
    public interface ISavedGameClient
    {
        void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);

        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback);

        void Delete(ISavedGameMetadata metadata);
    }
}
