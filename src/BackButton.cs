using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The device back key: a stack of actions where the newest one is run (and taken off) when the
/// key is pressed while this component is enabled.
/// </summary>
public class BackButton : Singleton<BackButton>
{
    public delegate void BackButtonAction();

    private readonly List<BackButtonAction> actions = new List<BackButtonAction>();

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExecuteBackButtonAction();
        }
    }

    public void AddAction(BackButtonAction action)
    {
        actions.Add(action);
    }

    /// <summary>
    /// Takes off the newest entry of this action, wherever it is in the stack.
    /// </summary>
    public void RemoveAction(BackButtonAction action)
    {
        int index = actions.LastIndexOf(action);
        if (index >= 0)
        {
            actions.RemoveAt(index);
        }
    }

    public void Clear()
    {
        actions.Clear();
    }

    /// <summary>
    /// Drops the actions of objects destroyed with their scene, takes the newest action off the
    /// stack, then runs it (so it may add itself again). Does nothing when the stack is empty.
    /// </summary>
    public void ExecuteBackButtonAction()
    {
        actions.RemoveAll(action => action.Target is Object target && target == null);
        if (actions.Count == 0)
        {
            return;
        }
        BackButtonAction action = actions[actions.Count - 1];
        actions.RemoveAt(actions.Count - 1);
        action();
    }
}
