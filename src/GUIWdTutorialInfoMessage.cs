using UnityEngine;

/// <summary>
/// A tutorial message shown under the UI root until its button closes it.
/// </summary>
public class GUIWdTutorialInfoMessage : MonoBehaviour
{
    public void Close()
    {
        Destroy(gameObject);
    }
}
