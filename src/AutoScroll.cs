using UnityEngine;

/// <summary>
/// Scrolls the gacha cards by itself while enabled: it moves the scroll view it sits on to the left.
/// </summary>
public class AutoScroll : MonoBehaviour
{
    /// <summary>
    /// Units moved each second.
    /// </summary>
    public float speed = 300f;

    void Update()
    {
        GetComponent<UIScrollView>().MoveRelative(Vector3.left * speed * Time.unscaledDeltaTime);
    }
}
