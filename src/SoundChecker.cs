/*
 * Applies saved audio settings. Start creates the background music object only when none tagged
 * BackMusic exists. Update mutes all audio unless SoundSetting is on and destroys the music unless
 * MusicSetting is on; missing keys change nothing.
 */
using UnityEngine;

public class SoundChecker : MonoBehaviour {

    public GameObject soundInstance;
    

    // Use this for initialization
    void Start () {
        // This check avoids a second music instance while one exists.
        if (GameObject.FindGameObjectWithTag ("BackMusic") == null) {
            Instantiate (soundInstance);
        }else {
            AudioListener.volume = 1;
        }
    }

    // Update is called once per frame
    void Update () {
        if (PlayerPrefs.HasKey ("SoundSetting")) {
            if (PlayerPrefs.GetString ("SoundSetting") != "on")
                AudioListener.volume = 0;
            else {
                AudioListener.volume = 1;
            }
        }
        if (PlayerPrefs.HasKey ("MusicSetting")) {
            if (PlayerPrefs.GetString ("MusicSetting") != "on") {
                GameObject temp = GameObject.FindWithTag ("BackMusic");
                if (temp != null) {
                    Destroy (temp);
                }
            }
        }
    }
}
