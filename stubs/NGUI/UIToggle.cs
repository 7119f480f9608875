// Stand-in for NGUI's UIToggle: a checkbox or radio option; in a group (group != 0) turning one on turns the others off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    /// <summary>Enabled toggles.</summary>
    public static List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange list is running.</summary>
    public static UIToggle current;

    public int group;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    static UIToggle()
    {
        Engine.OnReset += ResetState;
    }

    static void ResetState()
    {
        list.Clear();
        current = null;
    }

    /// <summary>Before Start this sets the starting state; after it, a toggle of a group can't be turned off
    /// directly (unless optionCanBeNone): turning another one on does it.</summary>
    public bool value
    {
        get => mStarted ? mIsActive : startsActive;
        set
        {
            if (!mStarted)
            {
                startsActive = value;
            }
            else if (group == 0 || value || optionCanBeNone)
            {
                Set(value);
            }
        }
    }

    public static UIToggle GetActiveToggle(int group)
    {
        foreach (UIToggle toggle in list)
        {
            if (toggle != null && toggle.group == group && toggle.mIsActive)
            {
                return toggle;
            }
        }
        return null;
    }

    protected virtual void OnEnable()
    {
        list.Add(this);
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
    }

    protected virtual void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected virtual void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }

    /// <summary>Sets the state; when it changes, the others of the group are turned off and onChange runs.</summary>
    public void Set(bool state, bool notify = true)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
        }
        else if (mIsActive != state)
        {
            if (group != 0 && state)
            {
                for (int i = 0, imax = list.Count; i < imax;)
                {
                    UIToggle other = list[i];
                    if (other != this && other.group == group)
                    {
                        other.Set(false);
                    }
                    if (list.Count != imax)
                    {
                        imax = list.Count;
                        i = 0;
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            mIsActive = state;
            if (notify && current == null)
            {
                UIToggle before = current;
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = before;
                }
            }
        }
    }
}
