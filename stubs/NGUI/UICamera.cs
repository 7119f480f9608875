// Stand-in for NGUI's UICamera: marks the UI's camera; no touch is read, the host sets the last touch and event positions.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Enabled UI cameras, in the order they were enabled.</summary>
    public static List<UICamera> list = new List<UICamera>();

    /// <summary>Screen position of the last touch; set by the host.</summary>
    public static Vector2 lastTouchPosition = Vector2.zero;

    /// <summary>Screen position of the last touch or mouse event; set by the host.</summary>
    public static Vector2 lastEventPosition = Vector2.zero;

    static UICamera()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        list.Clear();
        lastTouchPosition = Vector2.zero;
        lastEventPosition = Vector2.zero;
    }

    /// <summary>The Camera of the first enabled UICamera, or null.</summary>
    public static Camera mainCamera => list.Count > 0 ? list[0].cachedCamera : null;

    public Camera cachedCamera => GetComponent<Camera>();

    protected virtual void OnEnable()
    {
        list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }
}
