using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's clock: the device date, whether the internet is reachable, and the ITimeable
/// objects it ticks.
/// </summary>
public class ManagerTime : Singleton<ManagerTime>
{
    public delegate void InternetAvaliableCallBack();

    /// <summary>
    /// Raised when the internet becomes reachable again.
    /// </summary>
    public static event InternetAvaliableCallBack OnInternetAvaliableCallBack;

    private readonly List<ITimeable> timeables = new List<ITimeable>();

    public DateTime currentDateTime
    {
        get { return DateTime.Now; }
    }

    public bool isInternetAvailable
    {
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    public void AddToTimeableList(ITimeable timeable)
    {
        if (!timeables.Contains(timeable))
        {
            timeables.Add(timeable);
        }
    }

    public void CheckInternetPopup()
    {
        throw new NotImplementedException("saved progress, issue 3");
    }
}
