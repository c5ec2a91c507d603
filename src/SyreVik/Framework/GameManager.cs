using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SyreVik.Util;

namespace SyreVik.Framework
{
    /// <summary>
    /// The framework's singleton: keeps its own object across scenes, carries the framework
    /// components, passes named game events from senders to registered handlers and draws the
    /// debug menus.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// One handler registered under an event name, with the object that registered it.
        /// </summary>
        private class EventEntry
        {
            /// <summary>
            /// The object that registered the handler.
            /// </summary>
            public object Owner;

            /// <summary>
            /// Called with each message's data.
            /// </summary>
            public Action<object> Handler;
        }

        // The manager, once made.
        private static GameManager mInstance;

        // Handlers by event name, in registration order.
        private Dictionary<string, List<EventEntry>> mEvents = new Dictionary<string, List<EventEntry>>();
        // Every debug menu, created on the first OnGUI.
        private List<BaseGUIMenu> mMenus;

        /// <summary>
        /// The manager; made on first use (or again after its object was destroyed) on a new
        /// "GameManager" object that is kept across scene loads.
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (mInstance == null)
                {
                    GameObject managerObject = new GameObject("GameManager");
                    DontDestroyOnLoad(managerObject);
                    mInstance = managerObject.AddComponent<GameManager>();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Returns the T component on the manager's object, adding it the first time.
        /// </summary>
        public static T GetFramework<T>() where T : GameFramework
        {
            GameObject managerObject = Instance.gameObject;
            T framework = managerObject.GetComponent<T>();
            if (framework == null)
            {
                framework = managerObject.AddComponent<T>();
            }
            return framework;
        }

        /// <summary>
        /// Calls inHandler with the data of every message sent under inEventName until the owner
        /// unregisters.
        /// </summary>
        public void RegisterEvent(string inEventName, object inOwner, Action<object> inHandler)
        {
            List<EventEntry> entries;
            if (!mEvents.TryGetValue(inEventName, out entries))
            {
                entries = new List<EventEntry>();
                mEvents.Add(inEventName, entries);
            }
            entries.Add(new EventEntry { Owner = inOwner, Handler = inHandler });
        }

        /// <summary>
        /// Removes every handler that inOwner registered under inEventName.
        /// </summary>
        public void UnRegisterEvent(string inEventName, object inOwner)
        {
            List<EventEntry> entries;
            if (mEvents.TryGetValue(inEventName, out entries))
            {
                entries.RemoveAll(entry => entry.Owner == inOwner);
            }
        }

        /// <summary>
        /// Sends the event with no data.
        /// </summary>
        public new void SendMessage(string inEventName)
        {
            SendMessage(inEventName, null);
        }

        /// <summary>
        /// Calls the handlers registered under inEventName with inData, over a copy of the list so
        /// that handlers may register or unregister while it runs.
        /// </summary>
        public void SendMessage(string inEventName, object inData)
        {
            List<EventEntry> entries;
            if (!mEvents.TryGetValue(inEventName, out entries))
            {
                return;
            }
            foreach (EventEntry entry in entries.ToArray())
            {
                entry.Handler(inData);
            }
        }

        /// <summary>
        /// Draws the debug menus: each non-abstract BaseGUIMenu subclass of the game's assembly,
        /// made once by its parameterless constructor.
        /// </summary>
        private void OnGUI()
        {
            if (mMenus == null)
            {
                mMenus = typeof(BaseGUIMenu).Assembly.GetTypes()
                    .Where(type => type.IsSubclassOf(typeof(BaseGUIMenu)) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                    .Select(type => (BaseGUIMenu)Activator.CreateInstance(type))
                    .ToList();
            }
            foreach (BaseGUIMenu menu in mMenus)
            {
                menu.OnGUI();
            }
        }
    }
}
