using UnityEngine;

/// <summary>
/// A tutorial message shown on screen.
/// </summary>
public class GUIWdTutorialInfoMessage : MonoBehaviour
{
}
