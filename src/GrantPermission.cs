using UnityEngine;

/// <summary>
/// Asks the device for a permission. There is no device here: every permission is granted.
/// </summary>
public class GrantPermission : Singleton<GrantPermission>
{
    public delegate void PermissionCallBack(ANDROID_PERMISSIONS permission, bool state);

    public static event PermissionCallBack OnPermissionRequest;
    public static event PermissionCallBack OnPermissionCheckGranted;

    /// <summary>
    /// Answers granted and raises OnPermissionCheckGranted.
    /// </summary>
    public bool IsPermisoAccepted(ANDROID_PERMISSIONS permission)
    {
        if (OnPermissionCheckGranted != null)
        {
            OnPermissionCheckGranted(permission, true);
        }
        return true;
    }
}
