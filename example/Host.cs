// The host program: it does the engine's part for the game's scripts. It builds each scene in code
// (Scenes), runs the frame loop and takes the player's input as typed commands.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

    public static void Main () {
        // The preferences path is set before any scene is built, since setting it drops any values
        // already read, and the next read loads this file instead; Directory.CreateDirectory does
        // nothing when the folder is already there.
        string folder = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "slingshot");
        Directory.CreateDirectory (folder);
        PlayerPrefs.path = Path.Combine (folder, "playerprefs.txt");
        Scenes.Register ();
        // The menu is built but no frame runs until a command asks for one, so its scripts only
        // start on the first "load" or "frames".
        Engine.Load ("menu");
        string line;
        // Console.ReadLine gives null at the end of input, which ends the program; every other
        // line, blank ones included, goes to Command.
        while ((line = Console.ReadLine ()) != null) {
            Command (line, Console.Out);
        }
    }

    /// <summary>
    /// Carries out one command line: load, frames, click, toggle, press, move, touch, release, show.
    /// </summary>
    public static void Command (string line, TextWriter output) {
        // Runs of spaces give no empty words, so "  click   play " splits into "click" and "play",
        // and a blank line returns with nothing done.
        string[] words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) {
            return;
        }
        // The rest keeps its inner spaces, so a name with a space works: "click comet preview"
        // looks up "comet preview", and "frames 30" leaves "30".
        string rest = line.Trim ().Substring (words[0].Length).Trim ();
        try {
            switch (words[0]) {
                case "load":
                    Engine.Load (rest);
                    // One frame is run straight after the load, so a "show" that follows already
                    // sees the new scene after its first frame.
                    Engine.RunFrame ();
                    break;
                case "frames":
                    // A count of zero or below runs no frame; text that is not a number throws
                    // FormatException, which the catch below reports.
                    for (int n = int.Parse (rest); n > 0; n--) {
                        Engine.RunFrame ();
                    }
                    break;
                case "click":
                    // Find has already written its own message when nothing is found, so a null
                    // button is passed over silently here.
                    Button button = Find<Button> (rest, output);
                    // A button that is not interactable does nothing.
                    if (button != null && button.interactable) {
                        button.onClick.Invoke ();
                    }
                    break;
                case "toggle":
                    Toggle toggle = Find<Toggle> (rest, output);
                    if (toggle != null) {
                        toggle.isOn = !toggle.isOn;
                    }
                    break;
                case "press":
                    // Point reads the second and third words as screen pixels; a missing one
                    // throws IndexOutOfRangeException and a word that is not a number throws
                    // FormatException, both reported below, and any words after the third are
                    // ignored.
                    Input.PressMouse (Point (words));
                    break;
                case "move":
                    Input.MoveTo (Point (words));
                    break;
                case "touch":
                    Input.PutFinger (Point (words));
                    break;
                case "release":
                    Input.Release ();
                    break;
                case "show":
                    Show (output);
                    break;
                default:
                    output.WriteLine ("unknown command: " + words[0]);
                    break;
            }
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
            output.WriteLine ("can't read: " + line);
        }
    }

    static T Find<T> (string name, TextWriter output) where T : Component {
        // An object that is not found and one without a T component both give null and the same
        // message, such as "no active toggle music".
        GameObject go = GameObject.Find (name);
        T found = go == null ? null : go.GetComponent<T> ();
        if (found == null) {
            // The type's name is lowercased for the message, so Button prints as "button".
            output.WriteLine ("no active " + typeof (T).Name.ToLower () + " " + name);
        }
        return found;
    }

    static Vector2 Point (string[] words) {
        // The invariant culture makes "12.5" parse with a dot, whatever the machine's own number
        // format.
        return new Vector2 (float.Parse (words[1], CultureInfo.InvariantCulture), float.Parse (words[2], CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// The scene's name, the time scale, the volume, and each active object by its path: position,
    /// and its text, toggle, button, sprite or camera state.
    /// </summary>
    static void Show (TextWriter output) {
        // Floats are formatted with the invariant culture so that the output reads the same on
        // every machine.
        output.WriteLine (string.Format (CultureInfo.InvariantCulture, "scene {0}, timeScale {1}, volume {2}", Engine.sceneName, Time.timeScale, AudioListener.volume));
        foreach (GameObject go in Engine.LiveObjects ()) {
            string line = "  " + PathOf (go.transform) + " " + go.transform.position;
            Text text = go.GetComponent<Text> ();
            if (text != null) {
                // A Text whose component is disabled is still listed, with its text and colour,
                // and marked hidden.
                line += " text \"" + text.text + "\" " + text.color + (text.enabled ? "" : " hidden");
            }
            Toggle toggle = go.GetComponent<Toggle> ();
            if (toggle != null) {
                line += toggle.isOn ? " on" : " off";
            }
            Button button = go.GetComponent<Button> ();
            if (button != null) {
                line += " button" + (button.interactable ? "" : " not interactable");
                // Only a colour that was set, as on the shop's chosen tab.
                line += button.colors.normalColor.a > 0 ? " " + button.colors.normalColor : "";
            }
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer> ();
            // A SpriteRenderer with no sprite assigned adds nothing, as on the objects that the
            // scenes only draw at a size.
            if (sprite != null && sprite.sprite != null) {
                line += " sprite " + sprite.sprite.name;
            }
            Camera camera = go.GetComponent<Camera> ();
            if (camera != null) {
                // The size is written with two decimals, so the camera's default of 5 prints as
                // "5.00".
                line += " size " + camera.orthographicSize.ToString ("F2", CultureInfo.InvariantCulture);
            }
            output.WriteLine (line);
        }
    }

    static string PathOf (Transform t) {
        // The path is built from the root down, by recursing to the parent first: the atmosphere
        // made under the player prints as "Player/atmosphere".
        return t.parent == null ? t.gameObject.name : PathOf (t.parent) + "/" + t.gameObject.name;
    }
}
