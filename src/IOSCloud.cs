/*
 * Implements SaveCloud with iCloud through iCloudManager, storing all data under one fixed key.
 * Start initialises the native manager; its result is only logged, with a popup in debug builds.
 * WriteData reports to CloudManager that saving started and stores the bytes. LoadData requests
 * the key, and the received-data handler ends saving and forwards the payload to
 * CloudManager.CloudReadData as UTF-8 text, or as an empty string.
 */
using System;
using System.Text;
using UnityEngine;

public class IOSCloud : SaveCloud
{
    string TAG = "IOSCloud";
    private void OnEnable()
    {
        // Handlers are attached only while enabled, so events raised while disabled are not seen.
        iCloudManager.OnCloudInitAction += OnCloudInitAction;
        iCloudManager.OnCloudDataReceivedAction += OnCloudDataReceivedAction;
    }

    private void OnDisable()
    {
        iCloudManager.OnCloudInitAction -= OnCloudInitAction;
        iCloudManager.OnCloudDataReceivedAction -= OnCloudDataReceivedAction;
    }

    void Start()
    {
        Logger.Log(TAG, "iCloudManager init");
        iCloudManager.Instance.init();
    }

    void OnCloudInitAction(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Logger.Log(TAG, "OnCloudInitAction sucess");
            if (Debug.isDebugBuild)
                IOSNativePopUpManager.showMessage("iCloud", "Initialisation Success!");
        }
        else
        {
            Logger.Log(TAG, "OnCloudInitAction Code Error: " + result.Error);
            if (Debug.isDebugBuild)
                IOSNativePopUpManager.showMessage("iCloud", "Initialisation Failed! Code " + result.Error);
        }
    }

    void OnCloudDataReceivedAction(iCloudData data)
    {
        // Any data arrival ends the saving state, so a write waiting in CloudManager then starts.
        Singleton<CloudManager>.instance.GameCloudSaved(false);
        if (data.IsEmpty)
        {
            Logger.Log(TAG, "OnCloudDataReceivedAction data is empty");
            Singleton<CloudManager>.instance.CloudReadData(string.Empty);
        }
        else
        {
            Logger.Log(TAG, "OnCloudDataReceivedAction data is full");
            Singleton<CloudManager>.instance.CloudReadData(Encoding.UTF8.GetString(data.bytesValue));
        }
    }

    public override void LoadData()
    {
        Logger.Log(TAG, "LoadData");
        iCloudManager.Instance.requestDataForKey("keyPlayerPrefs");
    }

    public override void WriteData(byte[] data, TimeSpan totalPlaytime)
    {
        Singleton<CloudManager>.instance.GameCloudSaved(true);
        Logger.Log(TAG, "WriteData");
        iCloudManager.Instance.setData("keyPlayerPrefs", data);
    }
}
