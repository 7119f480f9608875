// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): messages are found by
// reflection and called by Engine; coroutines and Invoke run on Engine's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Gives components access to their GameObject, forwarding every component lookup and message
    /// call to it; Behaviour reports enable changes to Engine.world, and MonoBehaviour hands
    /// coroutines to Engine.world.coroutines and Invoke calls to Engine.world.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;

        public string tag
        {
            get => m_GameObject.tag;
            set => m_GameObject.tag = value;
        }

        /// <summary>
        /// Tags are compared as plain strings here, so an undefined tag simply gives false; Unity
        /// reports an error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) => m_GameObject.tag == tag;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => m_GameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(results);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public Component[] GetComponentsInChildren(Type type) => m_GameObject.GetComponentsInChildren(type);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => m_GameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>() => m_GameObject.GetComponentsInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public Component[] GetComponentsInParent(Type type) => m_GameObject.GetComponentsInParent(type);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void BroadcastMessage(string methodName) => m_GameObject.BroadcastMessage(methodName);
        public void BroadcastMessage(string methodName, object value) => m_GameObject.BroadcastMessage(methodName, value);
        public void SendMessageUpwards(string methodName, object value = null) => m_GameObject.SendMessageUpwards(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;
        internal bool started;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                Engine.world.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && awoken && !destroyed && m_GameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.world.coroutines.Start(this, routine, null);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = Engine.world.CallForEnumerator(this, methodName, value);
            return routine == null ? null : Engine.world.coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) => Engine.world.coroutines.Stop(this, c => c.root == routine);
        public void StopCoroutine(Coroutine routine) => Engine.world.coroutines.Stop(this, c => c == routine);
        public void StopCoroutine(string methodName) => Engine.world.coroutines.Stop(this, c => c.methodName == methodName);
        public void StopAllCoroutines() => Engine.world.coroutines.Stop(this, c => true);

        public void Invoke(string methodName, float time) => Engine.world.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.world.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Engine.world.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => Engine.world.CancelInvoke(this, methodName);
        public bool IsInvoking() => Engine.world.IsInvoking(this, null);
        public bool IsInvoking(string methodName) => Engine.world.IsInvoking(this, methodName);
    }
}
