/*
 * Keeps two toggles in sync with the "SoundSetting" and "MusicSetting" PlayerPrefs strings. Start
 * loads them, defaulting to on. Update writes "on" or "off" only on the frame a toggle changes.
 * The public methods clear all saved prefs or load other scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionsController : MonoBehaviour
{
    public Toggle soundCheck;
    public Toggle musicCheck;
    /// <summary>
    /// Toggle states as of the previous frame, so Update can detect a change instead of writing
    /// prefs every frame.
    /// </summary>
    private bool preSetting;
    private bool preMusicSetting;
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.HasKey("SoundSetting")){
            // Any stored value other than exactly "on" leaves the toggle off.
            soundCheck.isOn = PlayerPrefs.GetString("SoundSetting") == "on" ? true : false;
        }
        else{
            soundCheck.isOn = true;
            PlayerPrefs.SetString("SoundSetting","on");
        }

        if(PlayerPrefs.HasKey("MusicSetting")){
            musicCheck.isOn = PlayerPrefs.GetString("MusicSetting") == "on" ? true : false;
        }
        else{
            musicCheck.isOn = true;
            PlayerPrefs.SetString("MusicSetting","on");
        }

        // Seeded after loading so the first Update sees no change and writes nothing.
        preSetting = soundCheck.isOn;
        preMusicSetting = musicCheck.isOn;

    }

    // Update is called once per frame
    void Update()
    {
        if(preSetting != soundCheck.isOn){
            if(soundCheck.isOn){
                PlayerPrefs.SetString("SoundSetting","on");
            }
            else{
                PlayerPrefs.SetString("SoundSetting","off");
            }
        }
        // Updated on every frame, changed or not, so each flip is written once.
        preSetting = soundCheck.isOn;
        
        //Repeat for music

        
        if(preMusicSetting != musicCheck.isOn){
            if(musicCheck.isOn){
                PlayerPrefs.SetString("MusicSetting","on");
            }
            else{
                PlayerPrefs.SetString("MusicSetting","off");
            }
        }
        preMusicSetting = musicCheck.isOn;
    }

    public void EraseData(){
        // Removes every key, not only these two. The toggles keep their state, and nothing is
        // rewritten until one is flipped, so the keys stay absent until then or until the next
        // Start, which defaults both to on.
        PlayerPrefs.DeleteAll();
    }

    public void GoBack(){
        SceneManager.LoadScene("menu");
    }

    public void HandPick(){
        SceneManager.LoadScene("HandSelect");
    }
}
