/*
 * Runs the game headlessly from a script of commands. Main reads the options, starts a local
 * RankingServer and points WWWManager at its address, registers the scenes and loads the first
 * one, then reads commands one line at a time from a file or the console. Each command goes
 * through Run, which turns it into touches on tk2dUIManager or calls on EngineHost, then steps a
 * few frames. Buttons are found by walking the active objects down from the roots and matching
 * their slash-separated hierarchy paths. A failing command prints an error line and the script
 * carries on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The start: plays the Unity player's part. It starts the ranking server stand-in, loads the
    /// first scene and runs frames, reading one command a line from a file or standard input.
    /// </summary>
    public static class Program
    {
        /// <summary>Frames run after each command so that its effects show.</summary>
        private const int FramesAfterCommand = 5;

        public static int Main(string[] args)
        {
            string scene = "TitleScene";
            string file = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    // Each option takes the argument after it as its value, and ++i skips past it,
                    // so "--scene X" uses two slots.
                    case "--scene": scene = args[++i]; break;
                    case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
                    case "--prefs": EngineHost.UsePrefsFile(args[++i]); break;
                    case "--fb-name":
                        FB.AccountName = args[++i];
                        // The id is built from the name: "Test User" gives "fb-testuser".
                        FB.AccountId = "fb-" + FB.AccountName.ToLowerInvariant().Replace(" ", "");
                        break;
                    // Any argument that is not an option is taken as the script file; if there are
                    // several, the last one wins.
                    default: file = args[i]; break;
                }
            }

            GameServer.RankingServer server = new GameServer.RankingServer();
            server.Start();
            // This must come after Start, because Start picks the port and sets Address.
            SyreVik.Framework.WWWManager.ServerAddress = server.Address;

            EngineHost.SoundPlayed += name => Console.WriteLine("♪ " + name);
            Scenes.Register();
            EngineHost.LoadScene(scene);

            // With no file argument, commands come from the console, so the game can be driven by
            // hand or through a pipe.
            TextReader input = file == null ? Console.In : new StreamReader(file);
            string line;
            // The loop ends at end of input, on "quit", or when the game asks to quit; because of
            // the && short-circuit, no further line is read once a quit is pending.
            while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                // Blank lines and lines starting with # are script comments and are not echoed.
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                Console.WriteLine("> " + line);
                if (line == "quit")
                {
                    break;
                }
                try
                {
                    // Number throws FormatException on bad text, and a missing word throws
                    // IndexOutOfRangeException; both report the line and the loop goes on, while
                    // any other exception ends the program.
                    Run(line);
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
                {
                    Error("bad arguments: " + line);
                }
            }
            // Closing the listener makes its serve loop return.
            server.Stop();
            return 0;
        }

        /// <summary>Runs one command line; one that acts on the game is followed by a few frames.</summary>
        public static void Run(string line)
        {
            // The line is split at the first space: "press Play 10 20" gives command "press", rest
            // "Play 10 20" and words [Play, 10, 20]; commands that take one quoted argument
            // containing spaces use rest whole.
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (command)
            {
                case "wait":
                    // wait returns straight away, so no extra frames follow it.
                    EngineHost.Run(Number(rest));
                    return;
                case "click":
                    // click presses the item at its own pivot in screen pixels, steps one frame,
                    // then releases, which makes a complete tap.
                    tk2dUIItem item = FindItem(Unquote(rest));
                    if (item == null || !Press(item, ScreenView.ScreenPosition(item.transform.position)))
                    {
                        // A missing, ambiguous or untouchable item has already printed an error,
                        // so this return also skips the frames.
                        return;
                    }
                    EngineHost.Step();
                    tk2dUIManager.Instance.Release();
                    break;
                case "press":
                    // press leaves the touch down at the given pixels, so later drag and release
                    // commands can act on it.
                    tk2dUIItem pressed = FindItem(words[0]);
                    if (pressed == null || !Press(pressed, new Vector2(Number(words[1]), Number(words[2]))))
                    {
                        return;
                    }
                    break;
                case "drag":
                    tk2dUIManager.Instance.Drag(new Vector2(Number(words[0]), Number(words[1])));
                    break;
                case "release":
                    tk2dUIManager.Instance.Release();
                    break;
                case "back":
                    EngineHost.PressBack();
                    break;
                case "type":
                    // The first active object in tree order that has a text input is used.
                    GameObject shown = ActiveObjects().Find(obj => obj.GetComponent<tk2dUIGuiTextInput>() != null);
                    if (shown == null)
                    {
                        Error("no text input shown");
                        return;
                    }
                    shown.GetComponent<tk2dUIGuiTextInput>().Text = Unquote(rest);
                    break;
                case "pause":
                case "resume":
                    // One call covers both commands: true for pause, false for resume.
                    EngineHost.SendApplicationPause(command == "pause");
                    break;
                case "gui":
                    EngineHost.PressGuiButton(Unquote(rest));
                    break;
                case "screen":
                    ScreenView.Print();
                    // screen only prints, so no frames run after it.
                    return;
                default:
                    Error("unknown command: " + line);
                    return;
            }
            // Commands that break out of the switch get up to five frames, stopping early if the
            // game asks to quit.
            for (int i = 0; i < FramesAfterCommand && !EngineHost.QuitRequested; i++)
            {
                EngineHost.Step();
            }
        }

        private static bool Press(tk2dUIItem item, Vector2 screenPos)
        {
            if (!tk2dUIManager.Instance.Press(item, screenPos))
            {
                Error("cannot touch " + PathOf(item.transform));
                return false;
            }
            return true;
        }

        /// <summary>
        /// The UI item on the active object at that path from a root, or at the one path that ends
        /// with it; "PATH#N" picks the N-th of several (e.g. cells cloned from one template).
        /// </summary>
        private static tk2dUIItem FindItem(string path)
        {
            int pick = 0;
            // A number after the last # is a 1-based pick: "Grid/Cell#3" gives pick 3 and path
            // "Grid/Cell". The hash > 0 test keeps a path that begins with # whole, and text after
            // # that is not a number leaves the path unchanged, because TryParse then sets pick to
            // 0.
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out pick))
            {
                path = path.Substring(0, hash);
            }
            List<tk2dUIItem> found = new List<tk2dUIItem>();
            foreach (GameObject obj in ActiveObjects())
            {
                string full = PathOf(obj.transform);
                tk2dUIItem item = obj.GetComponent<tk2dUIItem>();
                // This matches the full path, or a tail that starts at a name boundary:
                // "Menu/Play" matches "Canvas/Menu/Play" but not "Canvas/MyMenu/Play".
                if (item != null && (full == path || full.EndsWith("/" + path)))
                {
                    found.Add(item);
                }
            }
            // With a pick, it must lie in 1..Count; without one, exactly one match is required,
            // and Math.Max turns pick 0 into index 0. For example, three matches and no pick print
            // "3 buttons at ... (add #1..#3)".
            if (pick > 0 ? pick <= found.Count : found.Count == 1)
            {
                return found[Math.Max(pick, 1) - 1];
            }
            Error(found.Count == 0 ? "no button at " + path : found.Count + " buttons at " + path + " (add #1..#" + found.Count + ")");
            return null;
        }

        /// <summary>Every active object, roots first, each followed by its subtree.</summary>
        private static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in EngineHost.RootObjects())
            {
                AddActive(root.transform, list);
            }
            return list;
        }

        private static void AddActive(Transform t, List<GameObject> list)
        {
            // An inactive object is skipped together with its whole subtree, since its children
            // cannot be active in the hierarchy.
            if (t.gameObject.activeSelf)
            {
                list.Add(t.gameObject);
                foreach (Transform child in t)
                {
                    AddActive(child, list);
                }
            }
        }

        private static string PathOf(Transform t)
        {
            // This recurses up to the root: "Play" under "Menu" under the root "Canvas" gives
            // "Canvas/Menu/Play".
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        private static string Unquote(string text)
        {
            // One pair of quotes is removed only when both ends have one; a lone quote character
            // is left as it is.
            return text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : text;
        }

        private static float Number(string text)
        {
            // The invariant culture makes "0.5" parse the same on any machine locale; bad text
            // throws FormatException, which Main catches.
            return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static void Error(string message)
        {
            Console.WriteLine("error: " + message);
        }
    }
}
