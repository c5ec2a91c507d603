// The host side of the Unity engine stand-in: what the Unity player does (scenes, the frame
// loop, input, application pause), driven by the example program and the tests.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static readonly List<GameObject> sObjects = new List<GameObject>();
        private static readonly List<string> sSceneNames = new List<string>();
        private static readonly Dictionary<string, Action> sScenes = new Dictionary<string, Action>();

        public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static TextWriter Log { get; set; } = Console.Error;

        public static bool QuitRequested { get; set; }

        public static event Action<string> SoundPlayed;

        internal static void RaiseSoundPlayed(string clipName)
        {
            SoundPlayed?.Invoke(clipName);
        }

        internal static void Register(GameObject go)
        {
            if (!go.mTemplate)
            {
                sObjects.Add(go);
            }
        }

        internal static void Unregister(GameObject go)
        {
            sObjects.Remove(go);
        }

        /// <summary>Every live scene object (not templates), in creation order.</summary>
        internal static GameObject[] SceneObjects()
        {
            return sObjects.ToArray();
        }

        public static List<GameObject> RootObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in sObjects)
            {
                if (go.transform.parent == null)
                {
                    roots.Add(go);
                }
            }
            return roots;
        }

        public static void RegisterScene(string name, Action build)
        {
            if (!sScenes.ContainsKey(name))
            {
                sSceneNames.Add(name);
            }
            sScenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            if (!sScenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject go in RootObjects())
            {
                if (!go.mKeepOnLoad)
                {
                    Lifecycle.DestroyNow(go);
                }
            }
            build();
            SendToAll("OnLevelWasLoaded", sSceneNames.IndexOf(name));
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, OnGUI, destroys, scene load.</summary>
        public static void Step()
        {
            Time.Advance();
            Input.mBackUp = Input.mBackPending;
            Input.mBackPending = false;
            GUI.mPressed = GUI.mPending;
            GUI.mPending = null;

            foreach (MonoBehaviour b in LiveScripts())
            {
                EnsureStarted(b);
            }
            // FixedUpdate runs exactly once per frame here, with deltaTime swapped to
            // fixedDeltaTime for the call, and is skipped when timeScale is 0. Unity instead runs
            // it zero or more times per frame, as many fixed steps as the elapsed time holds.
            if (Time.timeScale != 0)
            {
                float delta = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                RunAll("FixedUpdate");
                Time.deltaTime = delta;
            }
            // No LateUpdate pass runs after Update here, unlike Unity, which calls LateUpdate on
            // every enabled script each frame.
            RunAll("Update");
            foreach (MonoBehaviour b in LiveScripts())
            {
                foreach (Coroutine c in b.mCoroutines.ToArray())
                {
                    if (!c.mDone && c.Ready && b.gameObject.Live && !b.mDestroyed)
                    {
                        c.Resume();
                    }
                }
            }
            // OnGUI runs once per frame here. Unity calls it at least twice per frame, once for
            // the Layout event and once for Repaint, plus once per input event.
            RunAll("OnGUI");
            Lifecycle.FlushDestroys();
            string level = Application.mPendingLevel;
            Application.mPendingLevel = null;
            if (level != null)
            {
                LoadScene(level);
            }
            Input.mBackUp = false;
            GUI.mPressed = null;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds * 50);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        private static List<MonoBehaviour> LiveScripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in sObjects.ToArray())
            {
                if (go.Live)
                {
                    foreach (Component c in go.mComponents)
                    {
                        if (c is MonoBehaviour b && !b.mDestroyed)
                        {
                            list.Add(b);
                        }
                    }
                }
            }
            return list;
        }

        private static bool EnsureStarted(MonoBehaviour b)
        {
            if (b.mDestroyed || !b.enabled || !b.gameObject.Live)
            {
                return false;
            }
            if (!b.mStarted)
            {
                b.mStarted = true;
                Messages.Call(b, "Start");
            }
            return !b.mDestroyed && b.enabled && b.gameObject.Live;
        }

        private static void RunAll(string method)
        {
            foreach (MonoBehaviour b in LiveScripts())
            {
                if (EnsureStarted(b))
                {
                    Messages.Call(b, method);
                }
            }
        }

        public static void SetTouch(Vector2 screenPos)
        {
            Input.mTouching = true;
            Input.mTouchPosition = screenPos;
        }

        public static void ClearTouch()
        {
            Input.mTouching = false;
        }

        public static void PressBack()
        {
            Input.mBackPending = true;
        }

        public static void PressGuiButton(string label)
        {
            GUI.mPending = label;
        }

        public static void SendApplicationPause(bool paused)
        {
            SendToAll("OnApplicationPause", paused);
        }

        private static void SendToAll(string method, object arg)
        {
            foreach (MonoBehaviour b in LiveScripts())
            {
                Messages.Call(b, method, arg);
            }
        }

        public static void UsePrefsFile(string path)
        {
            PlayerPrefs.UseFile(path);
        }

        /// <summary>For tests: destroys every object at once and clears scenes, input, prefs and time.</summary>
        public static void Reset()
        {
            // Newest first, so that scripts see the singletons they used while going; again for
            // any object made by an OnDestroy.
            for (int pass = 0; pass < 3 && sObjects.Count > 0; pass++)
            {
                List<GameObject> roots = RootObjects();
                roots.Reverse();
                foreach (GameObject go in roots)
                {
                    Lifecycle.DestroyNow(go);
                }
            }
            Lifecycle.ClearPending();
            sScenes.Clear();
            sSceneNames.Clear();
            Application.mPendingLevel = null;
            Input.mTouching = false;
            Input.mBackPending = false;
            Input.mBackUp = false;
            GUI.mPending = null;
            GUI.mPressed = null;
            PlayerPrefs.ResetAll();
            Time.Reset();
            QuitRequested = false;
        }
    }
}
