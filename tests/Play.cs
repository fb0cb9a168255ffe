using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh launch of the program, with nothing saved, and plays the example's
/// scenes through the host's own commands.
/// </summary>
static class Play {

    public static void Fresh () {
        PlayerPrefs.path = Path.Combine (Path.GetTempPath (), "game-tests-playerprefs.txt");
        PlayerPrefs.DeleteAll ();
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        AudioListener.volume = 1;
        Input.Release ();
        Random.InitState (1);
        ChangeMaterial.chosenMat = ChangeMaterial.chosenPlanet = ChangeMaterial.chosenAtmo = 0;
        Scenes.Register ();
    }

    public static void Run (params string[] commands) {
        foreach (string command in commands) {
            Host.Command (command, TextWriter.Null);
        }
    }

    public static T Get<T> (string name) {
        return GameObject.Find (name).GetComponent<T> ();
    }

    public static string TextOf (string name) {
        return Get<Text> (name).text;
    }

    public static List<string> Texts () {
        List<string> texts = new List<string> ();
        foreach (GameObject go in Engine.LiveObjects ()) {
            if (go.GetComponent<Text> () != null) {
                texts.Add (go.GetComponent<Text> ().text);
            }
        }
        return texts;
    }

    public static int Count (string name) {
        return Engine.LiveObjects ().FindAll (g => g.name == name).Count;
    }
}
