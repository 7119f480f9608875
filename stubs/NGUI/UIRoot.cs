// Stand-in for NGUI's UIRoot: the top of a UI hierarchy; list holds the enabled roots. No screen scaling.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    /// <summary>Enabled roots, in the order they were enabled.</summary>
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualHeight = 720;

    static UIRoot()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState() => list.Clear();

    protected virtual void OnEnable()
    {
        list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }
}
