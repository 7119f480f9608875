// Stand-in for NGUI's UIProgressBar: a value clamped to 0..1; a change runs onChange while the bar is active.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    /// <summary>The bar whose onChange list is running.</summary>
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    static UIProgressBar()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState() => current = null;

    public float value
    {
        get => mValue;
        set
        {
            float val = Mathf.Clamp01(value);
            if (mValue != val)
            {
                mValue = val;
                if (current == null && isActiveAndEnabled && EventDelegate.IsValid(onChange))
                {
                    current = this;
                    try
                    {
                        EventDelegate.Execute(onChange);
                    }
                    finally
                    {
                        current = null;
                    }
                }
            }
        }
    }
}
