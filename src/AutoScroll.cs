using UnityEngine;

/// <summary>
/// Scrolls the gacha cards by itself while enabled.
/// </summary>
public class AutoScroll : MonoBehaviour
{
}
