using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The game's clock: the device date, whether the internet is reachable, and the timers it ticks.
/// Every live ITimeable behaviour, and every one added with AddToTimeableList (a car's trunk may sit
/// on an inactive car), gets each second of play and, at start and on resume, the time the game
/// was closed, measured from the last time seen, which is kept through ManagerPlayerPrefs.
/// </summary>
public class ManagerTime : Singleton<ManagerTime>
{
    public delegate void InternetAvaliableCallBack();

    /// <summary>
    /// Raised when the internet becomes reachable again.
    /// </summary>
    public static event InternetAvaliableCallBack OnInternetAvaliableCallBack;

    /// <summary>
    /// Popup shown by CheckInternetPopup while the internet is not reachable.
    /// </summary>
    public GameObject pnNoInternet;

    private readonly List<ITimeable> timeables = new List<ITimeable>();
    private float secondsPlayed;
    private bool closedTimeAdded;
    private bool wasInternetAvailable;

    private string KEY_LAST_TIME
    {
        get { return Application.bundleIdentifier + "_ManagerTime_LAST_TIME"; }
    }

    public DateTime currentDateTime
    {
        get { return DateTime.Now; }
    }

    public bool isInternetAvailable
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    void Start()
    {
        wasInternetAvailable = isInternetAvailable;
    }

    /// <summary>
    /// The time closed is added on the first frame, once every timer of the scene has started
    /// and loaded its state.
    /// </summary>
    void Update()
    {
        if (!closedTimeAdded)
        {
            closedTimeAdded = true;
            AddClosedTime();
        }
        secondsPlayed += Time.unscaledDeltaTime;
        if (secondsPlayed >= 1f)
        {
            int seconds = (int)secondsPlayed;
            secondsPlayed -= seconds;
            AddTime(seconds);
            SaveLastTime();
        }
        bool internetAvailable = isInternetAvailable;
        if (internetAvailable && !wasInternetAvailable && OnInternetAvaliableCallBack != null)
        {
            OnInternetAvaliableCallBack();
        }
        wasInternetAvailable = internetAvailable;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            SaveLastTime();
        }
        else
        {
            AddClosedTime();
        }
    }

    public void AddToTimeableList(ITimeable timeable)
    {
        if (!timeables.Contains(timeable))
        {
            timeables.Add(timeable);
        }
    }

    /// <summary>
    /// Shows the no-internet popup on the current UI root while the internet is not reachable;
    /// does nothing otherwise.
    /// </summary>
    public void CheckInternetPopup()
    {
        if (!isInternetAvailable)
        {
            NGUITools.AddChild(UIRootController.currentUIRoot, pnNoInternet);
        }
    }

    private void AddClosedTime()
    {
        string lastTime = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_LAST_TIME, string.Empty);
        if (lastTime != string.Empty)
        {
            double seconds = (currentDateTime - DateTime.FromBinary(long.Parse(lastTime, CultureInfo.InvariantCulture))).TotalSeconds;
            if (seconds > 0)
            {
                Logger.Log("ManagerTime", "Time closed: " + seconds + " s");
                AddTime(seconds);
            }
        }
        SaveLastTime();
    }

    private void SaveLastTime()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_LAST_TIME, currentDateTime.ToBinary().ToString(CultureInfo.InvariantCulture));
    }

    private void AddTime(double seconds)
    {
        timeables.RemoveAll(timeable => timeable is UnityEngine.Object && (UnityEngine.Object)timeable == null);
        List<ITimeable> all = new List<ITimeable>(timeables);
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
        {
            ITimeable timeable = behaviour as ITimeable;
            if (timeable != null && behaviour.isActiveAndEnabled && !all.Contains(timeable))
            {
                all.Add(timeable);
            }
        }
        foreach (ITimeable timeable in all)
        {
            timeable.AddTime(seconds);
        }
    }
}
