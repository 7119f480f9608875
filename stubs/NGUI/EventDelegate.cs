// Stand-in for NGUI's EventDelegate: a callback, or a method named on a target MonoBehaviour (as the inspector sets), run by Execute.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

/// <summary>
/// Unlike NGUI's EventDelegate, this stub does not override ToString, so a delegate prints as its
/// type name rather than as its target and method.
/// </summary>
[System.Serializable]
public class EventDelegate
{
    /// <summary>A value handed to the target method: a fixed value, or a field or property read from obj.</summary>
    [System.Serializable]
    public class Parameter
    {
        /// <summary>
        /// NGUI's Parameter also has a constructor taking a fixed value and an expected type, while
        /// here a fixed value can be given only through the value setter.
        /// </summary>
        public Object obj;
        public string field;
        object mValue;

        public Parameter()
        {
        }

        public Parameter(Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        public object value
        {
            get
            {
                if (mValue != null)
                {
                    return mValue;
                }
                if (obj == null || string.IsNullOrEmpty(field))
                {
                    return obj;
                }
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                FieldInfo fi = obj.GetType().GetField(field, flags);
                if (fi != null)
                {
                    return fi.GetValue(obj);
                }
                PropertyInfo pi = obj.GetType().GetProperty(field, flags);
                return pi != null ? pi.GetValue(obj) : null;
            }
            set => mValue = value;
        }
    }

    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Parameter[] mParameters;

    public bool oneShot;

    [System.NonSerialized] Callback mCachedCallback;

    public EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        Set(call);
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        Set(target, methodName);
    }

    public MonoBehaviour target
    {
        get => mTarget;
        set
        {
            mTarget = value;
            mCachedCallback = null;
        }
    }

    public string methodName
    {
        get => mMethodName;
        set
        {
            mMethodName = value;
            mCachedCallback = null;
        }
    }

    public Parameter[] parameters
    {
        get => mParameters;
        set => mParameters = value;
    }

    public bool isValid => mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName));

    public void Set(Callback call)
    {
        mCachedCallback = call;
        mParameters = null;
        mTarget = call?.Target as MonoBehaviour;
        mMethodName = mTarget != null ? call.Method.Name : null;
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mCachedCallback = null;
        mParameters = null;
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>Runs the callback, or the named method of the target with the parameters' values.</summary>
    public bool Execute()
    {
        if (mCachedCallback != null)
        {
            mCachedCallback();
            return true;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
        {
            return false;
        }
        MethodInfo method = FindMethod(mTarget.GetType(), mMethodName);
        if (method == null)
        {
            Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
            return false;
        }
        ParameterInfo[] infos = method.GetParameters();
        object[] args = new object[infos.Length];
        for (int i = 0; i < infos.Length; i++)
        {
            object v = (mParameters != null && i < mParameters.Length) ? mParameters[i].value : null;
            if (v == null && infos[i].ParameterType.IsValueType)
            {
                v = System.Activator.CreateInstance(infos[i].ParameterType);
            }
            args[i] = v;
        }
        try
        {
            method.Invoke(mTarget, args);
        }
        catch (TargetInvocationException ex)
        {
            ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
        }
        return true;
    }

    static MethodInfo FindMethod(System.Type type, string name)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (System.Type t = type; t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name == name)
                {
                    return m;
                }
            }
        }
        return null;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return !isValid;
        }
        if (obj is Callback callback)
        {
            if (callback.Equals(mCachedCallback))
            {
                return true;
            }
            MonoBehaviour mb = callback.Target as MonoBehaviour;
            return mb != null && mTarget == mb && mMethodName == callback.Method.Name;
        }
        if (obj is EventDelegate del)
        {
            if (del.mCachedCallback != null && mCachedCallback != null)
            {
                return del.mCachedCallback.Equals(mCachedCallback);
            }
            return mTarget == del.mTarget && mMethodName == del.mMethodName;
        }
        return false;
    }

    public override int GetHashCode() => mMethodName != null ? mMethodName.GetHashCode() : 0;

    /// <summary>Runs every delegate of the list in order; one-shot delegates are removed after they run.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;
                }
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            i++;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null)
        {
            foreach (EventDelegate del in list)
            {
                if (del != null && del.isValid)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list != null)
        {
            list.Clear();
            list.Add(del);
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) => Add(list, callback, false);

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(callback))
            {
                return existing;
            }
        }
        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) => Add(list, ev, ev.oneShot);

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate existing in list)
        {
            if (existing != null && existing.Equals(ev))
            {
                return;
            }
        }
        EventDelegate copy = new EventDelegate();
        copy.mTarget = ev.mTarget;
        copy.mMethodName = ev.mMethodName;
        copy.mParameters = ev.mParameters;
        copy.mCachedCallback = ev.mCachedCallback;
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Equals(callback))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].Equals(ev))
                {
                    list.RemoveAt(i);
                    return true;
                }
            }
        }
        return false;
    }
}
