/*
 * Fetches a remote configuration file through an S3 client, parses it into a RemoteConfigurationBO
 * and hands the result to RemoteConfiguration. RequestConfigurationFile acts only when
 * RemoteConfiguration reports that a refresh is due. It starts the read with
 * OnConfigurationFileReceived as the callback and, on the first attempt, a coroutine that waits 60
 * seconds. If no file has parsed by then, the coroutine sets secondAttempt and requests again, and
 * that second request does not schedule another retry. The callback and the coroutine share the
 * jsonSuccess flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ADQI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AmazonRemoteConfiguration : MonoBehaviour
{
    string TAG = "RemoteConfiguration -- Amazon";
    public ServerClientS3 client;
    /// <summary>
    /// Reset at the start of each refresh, set only after a parse in OnConfigurationFileReceived,
    /// and read by the 60-second retry.
    /// </summary>
    public bool jsonSuccess;
    /// <summary>
    /// Once true, later requests no longer schedule the 60-second retry; nothing shown sets it back
    /// to false.
    /// </summary>
    public bool secondAttempt;
    public bool alreadyInit;
    public RemoteConfiguration remoteConfiguration;

    public void RequestConfigurationFile(bool alreadyInit)
    {
        this.alreadyInit = alreadyInit;
        // Does nothing until the refresh interval has passed; then this refresh has no file yet.
        if (remoteConfiguration.IsTimeToRefresh())
        {
            jsonSuccess = false;
            if (client == null)
            {
                Logger.LogError("No se ha inicializado el cliente ServerClientS3");
            }
            else
            {
                try
                {
                    client.ReadJSON(remoteConfiguration.GetFileName(), OnConfigurationFileReceived);
                    if (!secondAttempt)
                        StartCoroutine("WaitAndCheckOneMoreTime");
                }
                catch (Exception e)
                {
                    Logger.LogError(TAG, "Error al cargar archivo de configuración remoto de AMAZON.");
                    Debug.LogException(e, this);
                    // A first failure schedules the retry; the failure is reported to analytics
                    // only on the second attempt and only after initialisation.
                    if (secondAttempt)
                    {
                        if(alreadyInit)
                            ManagerAnalitycs.instance.NotifyRemoteConfigFailed();
                    }
                    else
                        StartCoroutine("WaitAndCheckOneMoreTime");
                }
            }
        }
    }

    IEnumerator WaitAndCheckOneMoreTime()
    {
        yield return new WaitForSeconds(60f);
        // Skipped when the callback has already parsed a file during the wait.
        if (!jsonSuccess)
        {
            Logger.LogWarning("RemoteConfig. Segunda comprobacion");
            secondAttempt = true;
            RequestConfigurationFile(alreadyInit);
        }
    }

    string OnConfigurationFileReceived(string _file)
    {
        try
        {
            RemoteConfigurationBO remote = new RemoteConfigurationBO();
            // FromJsonOverwrite changes only the fields present in the JSON, so absent keys keep
            // the defaults declared in RemoteConfigurationBO.
            JsonUtility.FromJsonOverwrite(_file, remote);
            if (remote != null)
            {
                jsonSuccess = true;
                remoteConfiguration.RefresRemoteData(remote);
            }
            else
            {
                Logger.Log(TAG, "Hubo problemas al cargar el fichero de configuracion de AMAZON");
            }
        }
        catch (Exception e)
        {
            Logger.LogError(TAG, "Error al parsear archivo de configuración de AMAZON.");
            Debug.LogException(e, this);
        }
        // Runs whether parsing succeeded or threw, so the refresh date is updated even after a bad
        // file.
        remoteConfiguration.RefreshDate();
        return _file;
    }

}
