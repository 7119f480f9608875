/*
 * Implements SaveCloud with Google Play Games saved games, using one file named after the app
 * bundle identifier. Loading opens the file from the network, reads its bytes and passes them as
 * UTF-8 text to CloudManager.CloudReadData. Writing opens the file and commits the new bytes with
 * updated metadata. When the cloud timestamp is later than the current UTC time, it first deletes
 * the file, waits half a second, reopens it and then commits. CloudManager is told that saving
 * started at the outset and that it ended after any failure or after the commit callback. A
 * successful commit triggers a read-back that is only logged.
 */
using System;
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;
using UnityEngine.SocialPlatforms;

public class GooglePlayCloud : SaveCloud
{
    string TAG = "GooglePlayCloud";
    private ConflictResolutionStrategy conflictResolutionStrategy = ConflictResolutionStrategy.UseOriginal;
    /// <summary>
    /// Every open in this class uses this source and the conflict strategy above; network-only
    /// means reads reflect the server copy.
    /// </summary>
    private GooglePlayGames.BasicApi.DataSource dataSource = GooglePlayGames.BasicApi.DataSource.ReadNetworkOnly;
    /// <summary>
    /// Hold the pending write between DeleteData and OnDeleteGame, because the open callback
    /// receives only a status and metadata.
    /// </summary>
    private byte[] savedDataDelete;
    private TimeSpan totalPlaytimeDelete;

    /// <summary>
    /// Every open, write, delete and read-back in this class targets this one name.
    /// </summary>
    string FILE_NAME
    { get { return Application.bundleIdentifier + "_SavedGame_test2"; } }

    public override void LoadData()
    {
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;

        Logger.Log(TAG, "LoadData - Donwloading data from cloud");
        OpenGame(FILE_NAME);
    }

    void OpenGame(string filename)
    {
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;
        _savedGame.OpenWithAutomaticConflictResolution(filename, dataSource, conflictResolutionStrategy, OnGameOpened);
    }

    void OnGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            Logger.Log(TAG, "LoadData - Open Game Success");

            ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;
            _savedGame.ReadBinaryData(game, OnGameDataRead);
        }
        else
        {
            // On failure nothing reaches CloudManager, so OnCloudReadData subscribers are not
            // called.
            Logger.Log(TAG, "LoadData - Could'nt open the game: " + game );
        }
    }

    void OnGameDataRead(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            // Keeps the raw bytes in the base-class field before decoding.
            this.data = data;
            var text = Encoding.UTF8.GetString(data);
            Logger.Log(TAG, "LoadData - Game read  Success " + text);
            // An empty payload reaches subscribers as an empty string.
            Singleton<CloudManager>.instance.CloudReadData((text != null && text.Length > 0) ? text : string.Empty);
        }
        else
        {
            Logger.Log(TAG, "LoadData - Couln't read game " + status );
        }
    }

    /// <summary>
    /// Marks saving first so CloudManager queues any write made while the open request runs; a
    /// failed open ends the saving.
    /// </summary>
    public override void WriteData(byte[] data, TimeSpan totalPlaytime)
    {
        Singleton<CloudManager>.instance.GameCloudSaved(true);
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;

        _savedGame.OpenWithAutomaticConflictResolution(FILE_NAME, dataSource, conflictResolutionStrategy, 
            (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) =>
            {
                if (reqStatus == SavedGameRequestStatus.Success)
                {
                    // A positive CompareTo means the cloud copy's timestamp is later than now; for
                    // example, a copy stamped one minute ahead of the device's UTC clock takes the
                    // delete path.
                    bool isLastGameDateUpgradeThanLocal = openedGame.LastModifiedTimestamp.CompareTo(System.DateTime.UtcNow) > 0;
                    Logger.Log(TAG, "WriteData - Checking times -> LastModifiedTimestamp: " + openedGame.LastModifiedTimestamp + " , Now: " + System.DateTime.UtcNow + ", isLastGameDateUpgradeThanLocal: " + isLastGameDateUpgradeThanLocal);

                    if (isLastGameDateUpgradeThanLocal)
                    {
                        Logger.Log(TAG, "DeleteData - Open game successfully but date in cloud is upgrade than local ");
                        DeleteData(openedGame, data, totalPlaytime);
                    }
                    else
                    {
                        Logger.Log(TAG, "WriteData - Open game successfully ");
                        SaveGame(openedGame, data, totalPlaytime);
                    }
                }
                else
                {
                    Logger.Log(TAG, "WriteData - Couldn't Save game reqStatus: " + reqStatus + ", metadata: " + openedGame);
                    // Ends the saving state so that a write waiting in CloudManager can start.
                    Singleton<CloudManager>.instance.GameCloudSaved(false);
                }
            }
        );
    }

    void SaveGame(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;

        SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

        // The played time recorded is the total passed in by the caller; the description uses
        // local time, while the check above uses UTC.
        builder = builder.WithUpdatedDescription("Saved game at " + DateTime.Now).WithUpdatedPlayedTime(totalPlaytime);
        SavedGameMetadataUpdate updatedMetadata = builder.Build();

        Logger.Log(TAG, "WriteData - Saving game starting commit ");
        _savedGame.CommitUpdate(game, updatedMetadata, savedData, OnSavedGameWritten);
    }

    public void OnSavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        // Reported before the status is checked, so the saving state also ends on failure and any
        // waiting write starts.
        Singleton<CloudManager>.instance.GameCloudSaved(false);

        if (status == SavedGameRequestStatus.Success)
        {
            Logger.Log(TAG, "WriteData - Game saved");
            LoadDataAfterSave();
        }
        else
        {
            Logger.Log(TAG, "WriteData - Couldn't save game " + status);
        }
    }

    public void LoadDataAfterSave()
    {
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;

        Logger.Log(TAG, "WriteData - Downloading data after save ");
        OpenAfterSave(FILE_NAME);
    }

    /// <summary>
    /// The read-back only logs and stores the bytes in data; it does not call CloudReadData.
    /// </summary>
    void OnDataReadAfterSave(SavedGameRequestStatus status, byte[] data)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            this.data = data;
            var text = Encoding.UTF8.GetString(data);
            Logger.Log(TAG, "WriteData - Game read  Success after save: " + text);
        }
        else
        {
            Logger.Log(TAG, "WriteData - Couln't read game after save " + status);
        }
    }

    #region AfterSave
    void OpenAfterSave(string filename)
    {
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;

        _savedGame.OpenWithAutomaticConflictResolution(filename, dataSource, conflictResolutionStrategy, OnSavedGameOpenedAfterSave);
    }


    void OnSavedGameOpenedAfterSave(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;
            Logger.Log(TAG, "WriteData - Open Game Success after save LastModifiedTimestamp: " + game.LastModifiedTimestamp + " ,TotalTimePlayed: " + game.TotalTimePlayed);
            _savedGame.ReadBinaryData(game, OnDataReadAfterSave);
        }
        else
        {
            Logger.Log(TAG, "WriteData - Couldn't open the game after save: " + game);
        }
    }
    #endregion

    void DeleteData(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        savedDataDelete = savedData;
        totalPlaytimeDelete = totalPlaytime;
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;
        _savedGame.OpenWithAutomaticConflictResolution(FILE_NAME, dataSource, conflictResolutionStrategy, OnDeleteGame);
    }

    public void OnDeleteGame(SavedGameRequestStatus status, ISavedGameMetadata game)
    {
        if (status == SavedGameRequestStatus.Success)
        {
            ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;
            Logger.Log(TAG, "DeleteData - Delete Game Success after save LastModifiedTimestamp: " + game.LastModifiedTimestamp + " ,TotalTimePlayed: " + game.TotalTimePlayed);
            // Delete is called without a callback; the half-second coroutine delay separates it
            // from the next open of the same name.
            _savedGame.Delete(game);
            // Passes the stored fields, which stay set afterwards; the next DeleteData overwrites
            // them.
            StartCoroutine(SaveGameAfterDelete(game, savedDataDelete, totalPlaytimeDelete));
        }
        else
        {
            Logger.Log(TAG, "DeleteData - Couldn't open : " + game);
            Singleton<CloudManager>.instance.GameCloudSaved(false);
        }
    }

    IEnumerator SaveGameAfterDelete(ISavedGameMetadata game, byte[] savedData, TimeSpan totalPlaytime)
    {
        yield return new WaitForSeconds(0.5f);

        Logger.Log(TAG, "WriteData  - After delete game successfully ");
        ISavedGameClient _savedGame = PlayGamesPlatform.Instance.SavedGame;
        _savedGame.OpenWithAutomaticConflictResolution(FILE_NAME, dataSource, conflictResolutionStrategy, (SavedGameRequestStatus reqStatus, ISavedGameMetadata openedGame) =>
        {
            if (reqStatus == SavedGameRequestStatus.Success)
            {
                // Commits through SaveGame, so OnSavedGameWritten ends the saving state just as on
                // the direct path.
                SaveGame(openedGame, savedData, totalPlaytime);
            }
            else
            {
                Logger.Log(TAG, "WriteData - SaveGameAfterDelete - Couldn't Save game reqStatus: " + reqStatus + ", metadata: " + openedGame);
                Singleton<CloudManager>.instance.GameCloudSaved(false);
            }
        }
        );
    }

}
