// Stand-in for UnityEngine's GameObject: components, active state, tags/layers, Find by path, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;
        internal bool m_Registered;
        private Transform m_Transform;
        private string m_Tag = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_IsAsset = EngineHost.BuildingAsset;
            m_Transform = new Transform();
            AttachComponent(m_Transform);
            EngineHost.Register(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is accepted here; Unity allows only layers 0 to 31 and logs an error for other
        /// values.
        /// </summary>
        public int layer { get; set; }

        public bool isStatic { get; set; }

        /// <summary>
        /// Any string is stored here, with null turned into "Untagged"; Unity throws a
        /// UnityException when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value ?? "Untagged"; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset)
                {
                    return false;
                }
                Transform t = m_Transform;
                while (t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    t = t.m_Parent;
                }
                return true;
            }
        }

        [Obsolete("use activeSelf / SetActive")]
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        /// <summary>
        /// Always the active scene in this stub; Unity returns the scene the object actually
        /// belongs to, such as the DontDestroyOnLoad scene.
        /// </summary>
        public Scene scene
        {
            get { return SceneManager.GetActiveScene(); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || m_Destroyed)
            {
                m_ActiveSelf = value;
                return;
            }
            bool wasActive = activeInHierarchy;
            if (wasActive && !value)
            {
                // OnDisable runs while the objects still count as active, as in Unity
                Lifecycle.HierarchyDeactivating(this);
            }
            m_ActiveSelf = value;
            if (!wasActive && activeInHierarchy)
            {
                Lifecycle.HierarchyActivated(this);
            }
        }

        /// <summary>
        /// A plain string comparison here; Unity also logs an error when the tag given is not
        /// defined in the project.
        /// </summary>
        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        // Attaches the component once its constructor has run: as in the engine, a constructor can't
        // use gameObject or transform (Awake can).
        internal Component NewComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            return c;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            c.name = name;
            m_Components.Add(c);
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null)
                {
                    AddComponent(req.m_Type0);
                }
            }
            Component c = NewComponent(componentType);
            if (activeInHierarchy)
            {
                Lifecycle.ComponentAdded(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponents(Type type)
        {
            return m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return GetComponentsInChildren(type, includeInactive).FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return (T)(object)GetComponentInChildren(typeof(T), false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            foreach (Transform t in m_Transform.SelfAndDescendants())
            {
                GameObject go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy && !go.m_IsAsset)
                {
                    continue;
                }
                if (!includeInactive && go.m_IsAsset && !go.m_ActiveSelf)
                {
                    continue;
                }
                found.AddRange(go.GetComponents(type));
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren(typeof(T), false).Cast<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        // Inactive objects receive no messages, as in Unity.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Messages.SendToObject(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        public void BroadcastMessage(string methodName)
        {
            BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool received = false;
            foreach (Transform t in m_Transform.SelfAndDescendants().ToList())
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    received |= Messages.SendToObject(t.m_GameObject, methodName, parameter);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver on " + name);
            }
        }

        public void SendMessageUpwards(string methodName)
        {
            SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            Transform t = m_Transform;
            while (t != null)
            {
                if (t.m_GameObject.activeInHierarchy)
                {
                    received |= Messages.SendToObject(t.m_GameObject, methodName, value);
                }
                t = t.m_Parent;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver on " + name);
            }
        }

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.Contains("/"))
            {
                bool rooted = name.StartsWith("/");
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject go in EngineHost.LiveObjects())
                {
                    if (go.transform.m_Parent != null || go.name != first || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    Transform found = rest == null ? go.transform : go.transform.Find(rest);
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                if (rooted)
                {
                    return null;
                }
                foreach (GameObject go in EngineHost.LiveObjects())
                {
                    if (go.name != first || !go.activeInHierarchy)
                    {
                        continue;
                    }
                    Transform found = rest == null ? go.transform : go.transform.Find(rest);
                    if (found != null && found.gameObject.activeInHierarchy)
                    {
                        return found.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        internal override void DestroyInternal()
        {
            // children first, as Unity tears down the whole tree
            foreach (Transform child in m_Transform.m_Children.ToList())
            {
                if (!child.m_GameObject.m_Destroyed)
                {
                    child.m_GameObject.DestroyInternal();
                }
            }
            bool wasActive = activeInHierarchy;
            foreach (Component c in m_Components.ToList())
            {
                if (!c.m_Destroyed)
                {
                    Lifecycle.ComponentDestroying(c, wasActive);
                }
            }
            foreach (Component c in m_Components)
            {
                c.m_Destroyed = true;
            }
            m_Transform.Unlink();
            base.DestroyInternal();
            EngineHost.Unregister(this);
        }
    }
}
