// Part of the stand-in for Unity's scripting runtime: Awake, OnEnable and OnDisable as objects
// become active or inactive, and destruction (now or at the end of the frame).
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        private static readonly List<Object> sPendingDestroy = new List<Object>();

        /// <summary>Brings the scripts of an object and its subtree in line with its active state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.mTemplate || go.mDestroyed)
            {
                return;
            }
            foreach (Component c in go.mComponents.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.mDestroyed)
                {
                    continue;
                }
                if (go.Live && !b.mAwoken)
                {
                    b.mAwoken = true;
                    Messages.Call(b, "Awake");
                }
                bool on = go.Live && b.enabled && !b.mDestroyed;
                if (on && !b.mOnEnableCalled)
                {
                    b.mOnEnableCalled = true;
                    Messages.Call(b, "OnEnable");
                }
                else if (!on && b.mOnEnableCalled)
                {
                    b.mOnEnableCalled = false;
                    Messages.Call(b, "OnDisable");
                }
                if (!go.Live)
                {
                    b.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void DestroyLater(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !sPendingDestroy.Contains(obj))
            {
                sPendingDestroy.Add(obj);
            }
        }

        internal static void FlushDestroys()
        {
            Object[] pending = sPendingDestroy.ToArray();
            sPendingDestroy.Clear();
            foreach (Object obj in pending)
            {
                DestroyNow(obj);
            }
        }

        internal static void ClearPending()
        {
            sPendingDestroy.Clear();
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.mDestroyed)
            {
                return;
            }
            // Destroying a Transform falls through every branch below and does nothing here. Unity
            // also keeps the Transform but logs an error saying to destroy the GameObject instead.
            if (obj is GameObject go)
            {
                List<MonoBehaviour> scripts = new List<MonoBehaviour>();
                CollectScripts(go, scripts);
                CallDestroyed(scripts);
                Transform parent = go.transform.parent;
                if (parent != null)
                {
                    parent.mChildren.Remove(go.transform);
                }
                MarkDestroyed(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b)
                {
                    CallDestroyed(new List<MonoBehaviour> { b });
                }
                c.mDestroyed = true;
                c.gameObject.mComponents.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.mDestroyed = true;
            }
        }

        private static void CollectScripts(GameObject go, List<MonoBehaviour> scripts)
        {
            foreach (Component c in go.mComponents)
            {
                if (c is MonoBehaviour b)
                {
                    scripts.Add(b);
                }
            }
            foreach (Transform child in go.transform.mChildren)
            {
                CollectScripts(child.gameObject, scripts);
            }
        }

        /// <summary>OnDisable for every script first, then OnDestroy for those that were awoken.</summary>
        private static void CallDestroyed(List<MonoBehaviour> scripts)
        {
            foreach (MonoBehaviour b in scripts)
            {
                b.StopAllCoroutines();
                if (b.mOnEnableCalled)
                {
                    b.mOnEnableCalled = false;
                    Messages.Call(b, "OnDisable");
                }
            }
            foreach (MonoBehaviour b in scripts)
            {
                if (b.mAwoken)
                {
                    b.mAwoken = false;
                    Messages.Call(b, "OnDestroy");
                }
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.mDestroyed = true;
            EngineHost.Unregister(go);
            foreach (Component c in go.mComponents)
            {
                c.mDestroyed = true;
            }
            foreach (Transform child in go.transform.mChildren)
            {
                MarkDestroyed(child.gameObject);
            }
        }
    }
}
