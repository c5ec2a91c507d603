/*
 * Turns the current frame into text for the screen command, and supplies the world-to-pixel
 * conversion that Program uses for clicks. Print walks each child of the tk2dCamera object through
 * PrintTree, which asks Describe what an object shows. The names of objects that show nothing are
 * carried along into the path of the next object that does. After the tree, Print writes the
 * pitcher, batter and other field pieces when a Pitcher exists, then the music clip name. Every
 * position goes through ScreenPosition, so everything here depends on UICamera finding that
 * camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyreVik.Framework;
using SyreVik.UI;

namespace Example
{
    /// <summary>
    /// The `screen` command: what a person would see, as an indented tree of the UI camera's
    /// active objects (an object with nothing to show folds into its children's paths), then the
    /// game field's pieces and the music. Positions are screen pixels.
    /// </summary>
    public static class ScreenView
    {
        public static void Print()
        {
            // With no UI camera the tree is skipped, but the field and music still print.
            Camera camera = UICamera();
            if (camera != null)
            {
                // Only objects under the camera are listed, and each of its direct children starts
                // at depth 0.
                foreach (Transform anchor in camera.transform)
                {
                    PrintTree(anchor, "", 0);
                }
            }
            Pitcher pitcher = UnityEngine.Object.FindObjectOfType<Pitcher>();
            if (pitcher != null)
            {
                PrintField(pitcher);
            }
            Console.WriteLine("music: " + GameManager.GetFramework<AudioPlayer>().PlayingMusicClipName);
        }

        /// <summary>Where a world point shows, in screen pixels.</summary>
        public static Vector2 ScreenPosition(Vector3 world)
        {
            // This needs an enabled camera named tk2dCamera on an active object, because UICamera
            // returns null otherwise.
            Vector3 p = UICamera().WorldToScreenPoint(world);
            return new Vector2(p.x, p.y);
        }

        private static Camera UICamera()
        {
            // The camera is found by name; allCameras lists only enabled cameras on active
            // objects.
            foreach (Camera camera in Camera.allCameras)
            {
                if (camera.name == "tk2dCamera")
                {
                    return camera;
                }
            }
            return null;
        }

        /// <summary>Prints the object if it shows something, then its active children.</summary>
        private static void PrintTree(Transform t, string path, int depth)
        {
            // An inactive object hides its whole subtree, including children that are active
            // themselves.
            if (!t.gameObject.activeSelf)
            {
                return;
            }
            // Names accumulate until an object shows something; then the path resets and the depth
            // grows. For example, an empty "Anchor" with a child "Panel" prints "Anchor/Panel:
            // panel" at depth 0, and Panel's children print at depth 1.
            path += t.name;
            string things = Describe(t.gameObject);
            if (things.Length > 0)
            {
                Console.WriteLine(new string(' ', depth * 2) + path + ": " + things);
                path = "";
                depth++;
            }
            foreach (Transform child in t)
            {
                // The pending path is passed on with a trailing slash only while some names are
                // still unprinted.
                PrintTree(child, path.Length > 0 ? path + "/" : "", depth);
            }
        }

        private static string Describe(GameObject obj)
        {
            List<string> things = new List<string>();
            if (obj.GetComponent<UIBasePanel>() != null)
            {
                things.Add("panel");
            }
            tk2dTextMesh tk2dText = obj.GetComponent<tk2dTextMesh>();
            // Empty texts are left out, so a label with no text adds nothing.
            if (tk2dText != null && !string.IsNullOrEmpty(tk2dText.text))
            {
                things.Add(Quote(tk2dText.text));
            }
            TextMesh text = obj.GetComponent<TextMesh>();
            if (text != null && !string.IsNullOrEmpty(text.text))
            {
                things.Add(Quote(text.text));
            }
            tk2dUIGuiTextInput input = obj.GetComponent<tk2dUIGuiTextInput>();
            if (input != null)
            {
                things.Add("input " + Quote(input.Text));
            }
            tk2dSpriteFromTexture fromTexture = obj.GetComponent<tk2dSpriteFromTexture>();
            if (fromTexture != null)
            {
                // A texture sprite is reported by its texture; otherwise any tk2d sprite is
                // reported by its current sprite name. Trim drops the trailing space when the name
                // is empty.
                things.Add(("texture " + (fromTexture.texture != null ? fromTexture.texture.name : "none")).Trim());
            }
            else if (obj.GetComponent<tk2dBaseSprite>() != null)
            {
                things.Add(("sprite " + obj.GetComponent<tk2dBaseSprite>().CurrentSpriteName).Trim());
            }
            tk2dSlicedSprite sliced = obj.GetComponent<tk2dSlicedSprite>();
            if (sliced != null)
            {
                // Dimensions are rounded: 120.6 by 40.2 gives "size 121x40".
                things.Add("size " + Mathf.RoundToInt(sliced.dimensions.x) + "x" + Mathf.RoundToInt(sliced.dimensions.y));
            }
            if (obj.GetComponent<tk2dUIItem>() != null)
            {
                // This is the pivot in pixels, the same point the click command presses.
                things.Add("button " + Pixel(obj.transform.position));
            }
            // An empty list gives an empty string, which PrintTree treats as nothing to show.
            return string.Join(", ", things);
        }

        private static void PrintField(Pitcher pitcher)
        {
            Console.WriteLine("field:");
            Batter batter = UnityEngine.Object.FindObjectOfType<Batter>();
            if (batter != null)
            {
                Texture texture = batter.TheRenderer.sharedMaterial.mainTexture;
                Console.WriteLine("  batter " + Pixel(batter.transform.position) + " " + batter.Status
                    + ", texture " + (texture != null ? texture.name : "none"));
            }
            Console.WriteLine("  pitcher " + Pixel(pitcher.transform.position) + " " + pitcher.Status);
            Piece("ball", pitcher.BallTrackReference.transform, "");
            Piece("aim", pitcher.PitchTarget, "");
            MovingTarget target = pitcher.TheMovingTarget;
            // The format gives at most one decimal: 12.34 prints "12.3", and 12 prints "12".
            Piece("target", target.transform, " radius " + target.ScaledRadius.ToString("0.#"));
            Bounds zone = pitcher.TheStrikeZone.Bound;
            // The strike zone is printed as its min and max corners in pixels.
            Console.WriteLine("  zone " + Pixel(zone.min) + ".." + Pixel(zone.max));
            Joystick joystick = pitcher.TheJoystick;
            // A disabled joystick shows "(off)" instead of the stick position, but the line still
            // prints while its object is active.
            Piece("joystick", joystick.transform, joystick.Enable ? ", stick " + Pixel(joystick.JoystickButton.transform.position) : " (off)");
        }

        /// <summary>One field piece, when it shows.</summary>
        private static void Piece(string label, Transform t, string extra)
        {
            // activeInHierarchy also hides pieces whose parent is off, because these are reached
            // directly rather than by walking down the tree.
            if (t.gameObject.activeInHierarchy)
            {
                Console.WriteLine("  " + label + " " + Pixel(t.position) + extra);
            }
        }

        private static string Pixel(Vector3 world)
        {
            Vector2 p = ScreenPosition(world);
            // Pixels are rounded to whole numbers: (320.4, 99.6) gives "(320,100)".
            return "(" + Mathf.RoundToInt(p.x) + "," + Mathf.RoundToInt(p.y) + ")";
        }

        private static string Quote(string text)
        {
            // Null prints as empty quotes, and newlines print as \n, so each entry stays on one
            // console line.
            return "\"" + (text ?? "").Replace("\n", "\\n") + "\"";
        }
    }
}
