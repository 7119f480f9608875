using UnityEngine;

/// <summary>
/// Sits on a scene's UI root: when it is enabled it becomes the root that popups are added under
/// and OnUIRootEnable is raised.
/// </summary>
public class UIRootController : MonoBehaviour
{
    public delegate void UIRootEnableCallBack();

    public static event UIRootEnableCallBack OnUIRootEnable;

    public static GameObject currentUIRoot;

    void OnEnable()
    {
        currentUIRoot = gameObject;
        if (OnUIRootEnable != null)
        {
            OnUIRootEnable();
        }
    }
}
