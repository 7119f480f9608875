// Stand-in for NGUI's UITweener: a played tween jumps to its end at once; a Once tween then disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>The tween whose onFinished list is running.</summary>
    public static UITweener current;

    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mForward = true;
    float mFactor;

    static UITweener()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState() => current = null;

    /// <summary>0 at the from value, 1 at the to value.</summary>
    public float tweenFactor
    {
        get => mFactor;
        set => mFactor = Mathf.Clamp01(value);
    }

    public Direction direction => mForward ? Direction.Forward : Direction.Reverse;

    /// <summary>An enabled tween that was not played (enabled in the scene, or by code) ends on its first update;
    /// a looping one stays where it is.</summary>
    protected virtual void Update()
    {
        if (style == Style.Once)
        {
            Finish();
        }
    }

    public void PlayForward() => Play(true);

    public void PlayReverse() => Play(false);

    public virtual void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
        if (style == Style.Once)
        {
            Finish();
        }
        else
        {
            mFactor = forward ? 1f : 0f;
            Sample(mFactor, false);
        }
    }

    /// <summary>Plays towards the other end: back to from if it is past it, else to the to value.</summary>
    public void Toggle() => Play(!(mFactor > 0f));

    /// <summary>Sets the value of the start of the current direction: from when going forward, to when reversed.</summary>
    public void ResetToBeginning()
    {
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(Mathf.Clamp01(factor), isFinished);
    }

    void Finish()
    {
        mFactor = mForward ? 1f : 0f;
        Sample(mFactor, true);
        enabled = false;
        if (current != this)
        {
            UITweener before = current;
            current = this;
            try
            {
                EventDelegate.Execute(onFinished);
            }
            finally
            {
                current = before;
            }
        }
    }

    public void SetOnFinished(EventDelegate.Callback del) => EventDelegate.Set(onFinished, del);

    public void AddOnFinished(EventDelegate.Callback del) => EventDelegate.Add(onFinished, del);

    protected abstract void OnUpdate(float factor, bool isFinished);
}
