// Stand-in for Unity's GameObject: a named node holding components, with the active state that
// drives the lifecycle calls (Awake, OnEnable, OnDisable).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> mComponents = new List<Component>();
        internal bool mActiveSelf = true;
        internal bool mTemplate;
        internal bool mKeepOnLoad;
        private Transform mTransform;

        public GameObject(string name) : this(name, false)
        {
        }

        internal GameObject(string name, bool template)
        {
            this.name = name;
            mTemplate = template;
            mTransform = new Transform();
            mTransform.mGameObject = this;
            mComponents.Add(mTransform);
            EngineHost.Register(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer { get; set; }

        public bool activeSelf
        {
            get { return mActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = mTransform.parent;
                return mActiveSelf && !mDestroyed && (p == null || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Active in the running scene (not a prefab template).</summary>
        internal bool Live
        {
            get { return !mTemplate && activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            if (mActiveSelf == value)
            {
                return;
            }
            mActiveSelf = value;
            Lifecycle.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = CreateComponent(type);
            Lifecycle.Refresh(this);
            return c;
        }

        /// <summary>Adds a component without lifecycle calls (prefab building, cloning).</summary>
        internal Component CreateComponent(Type type)
        {
            if (type == typeof(Transform))
            {
                return mTransform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.mGameObject = this;
            mComponents.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (Component c in mComponents)
            {
                if (!c.mDestroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            foreach (Transform child in mTransform.mChildren)
            {
                child.gameObject.CollectInChildren(list);
            }
        }

        public void SendMessage(string methodName)
        {
            Messages.Send(this, methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Messages.Send(this, methodName, value, options);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in EngineHost.SceneObjects())
            {
                // Only an exact name match is tried here. Unity's Find also accepts a
                // slash-separated path through parents to a child.
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
