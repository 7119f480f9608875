using UnityEngine;

/// <summary>
/// Closes the popup it sits on by deactivating it, so the popup can be opened again.
/// </summary>
public class ClosePopUp : MonoBehaviour
{
    public void CloseThisPopUp()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
