// Stand-in for Unity's GameObject (UnityEngine): components, activation, hierarchy lookups and messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal int sceneHandle;
        internal bool isPrefabAsset;

        /// <summary>
        /// Any string is kept as the tag here, while Unity throws when a tag that is not defined in
        /// the project is assigned.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error for other values.
        /// </summary>
        public int layer;
        public bool isStatic;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            this.components.Add(m_Transform);
            Engine.world.Register(this);
            if (components != null)
            {
                foreach (Type type in components)
                {
                    if (type != typeof(RectTransform) && type != typeof(Transform))
                    {
                        AddComponent(type);
                    }
                }
            }
        }

        public GameObject gameObject => this;
        public Transform transform => m_Transform;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !destroyed && m_ActiveSelf && (ReferenceEquals(m_Transform.m_Parent, null) || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
        public SceneManagement.Scene scene => Engine.world.SceneOf(this);

        /// <summary>A prefab asset, or a part of one: never awake, never found by lookups.</summary>
        internal bool IsAsset => m_Transform.root.m_GameObject.isPrefabAsset;

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Engine.world.ActivationChanged(this, !wasActive);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent require in componentType.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type required in new[] { require.m_Type0, require.m_Type1, require.m_Type2 })
                {
                    if (required != null && GetComponent(required) == null)
                    {
                        AddComponent(required);
                    }
                }
            }
            if (componentType == typeof(RectTransform))
            {
                return ReplaceTransformWithRect();
            }
            // There is no check for DisallowMultipleComponent or for a second Transform, so this
            // stub adds another instance, while Unity logs an error and returns null in those
            // cases.
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            components.Add(component);
            Serializer.InitSerializedFields(component);
            Engine.world.ComponentAdded(component);
            return component;
        }

        RectTransform ReplaceTransformWithRect()
        {
            if (m_Transform is RectTransform existing)
            {
                return existing;
            }
            RectTransform rect = new RectTransform();
            rect.m_GameObject = this;
            rect.TakeOver(m_Transform);
            components[components.IndexOf(m_Transform)] = rect;
            m_Transform = rect;
            return rect;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (!component.destroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component component in components)
            {
                if (!component.destroyed && component.GetType().Name == type)
                {
                    return component;
                }
            }
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> found = new List<Component>();
            foreach (Component component in components)
            {
                if (!component.destroyed && type.IsInstanceOfType(component))
                {
                    found.Add(component);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInChildren<T>(includeInactive));
        }

        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInChildren(type, includeInactive, found, false);
            return found.ToArray();
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found, bool firstOnly)
        {
            if (includeInactive || activeInHierarchy)
            {
                foreach (Component component in components)
                {
                    if (!component.destroyed && type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                        if (firstOnly)
                        {
                            return;
                        }
                    }
                }
            }
            foreach (Transform child in m_Transform.children.ToArray())
            {
                child.m_GameObject.CollectInChildren(type, includeInactive, found, firstOnly);
                if (firstOnly && found.Count > 0)
                {
                    return;
                }
            }
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            Component[] found = GetComponentsInParent(type, includeInactive);
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => Cast<T>(GetComponentsInParent(typeof(T), includeInactive));
        public Component[] GetComponentsInParent(Type type) => GetComponentsInParent(type, false);

        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (includeInactive || t.m_GameObject.activeInHierarchy)
                {
                    found.AddRange(t.m_GameObject.GetComponents(type));
                }
            }
            return found.ToArray();
        }

        static T[] Cast<T>(Component[] components)
        {
            T[] result = new T[components.Length];
            for (int i = 0; i < components.Length; i++)
            {
                result[i] = (T)(object)components[i];
            }
            return result;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null);

        /// <summary>Calls the method on every MonoBehaviour of this active object; logs an error when none has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            if (!Engine.world.SendMessageTo(this, methodName, value))
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null);

        public void BroadcastMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Transform t in m_Transform.SelfAndDescendants())
            {
                received |= Engine.world.SendMessageTo(t.m_GameObject, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            bool received = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                received |= Engine.world.SendMessageTo(t.m_GameObject, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
            }
        }

        /// <summary>Finds an active object by name, or by a hierarchy path such as "a/b" ("/a/b" from a root).</summary>
        public static GameObject Find(string name) => Engine.world.FindGameObject(name);

        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] found = FindGameObjectsWithTag(tag);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (Object o in FindObjectsOfType(typeof(GameObject)))
            {
                if (((GameObject)o).tag == tag)
                {
                    found.Add((GameObject)o);
                }
            }
            return found.ToArray();
        }
    }
}
