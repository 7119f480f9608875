// Stand-in for iOS Native's IOSNativePopUpManager: a native popup is only logged.
using UnityEngine;

public static class IOSNativePopUpManager
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("[iOS popup] " + title + ": " + message);
    }
}
