/*
 * Checks the options, menu and game-over scenes. It covers the saved sound and music settings and
 * their toggles, and the sound checker that keeps one background music object and sets the
 * listener volume each frame. It also covers the game-over labels and coin placement, the menu
 * wheel's contact sounds, and the host's show command. Each test resets saved state through the
 * constructor, then drives the scenes with Play's commands or with Host.Command directly.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {

    public MenuTests () {
        Play.Fresh ();
    }

    [Fact]
    public void OptionsShowSavedSettingsSaveFlipsEraseAndLeave () {
        // MusicSetting saved as off shows unchecked, while SoundSetting, which is missing, shows
        // checked and is written as "on" within the first frame.
        PlayerPrefs.SetString ("MusicSetting", "off");
        Play.Run ("load options", "frames 1");
        // A missing key shows on and is saved so.
        Assert.True (Play.Get<Toggle> ("sound").isOn);
        Assert.Equal ("on", PlayerPrefs.GetString ("SoundSetting"));
        Assert.False (Play.Get<Toggle> ("music").isOn);

        // Each toggle flips the saved string by the following frame.
        Play.Run ("toggle sound", "frames 1");
        Assert.Equal ("off", PlayerPrefs.GetString ("SoundSetting"));
        Play.Run ("toggle music", "frames 1");
        Assert.Equal ("on", PlayerPrefs.GetString ("MusicSetting"));

        // Erase deletes both setting keys; back and hand each change the scene a frame later.
        Play.Run ("click erase");
        Assert.False (PlayerPrefs.HasKey ("SoundSetting") || PlayerPrefs.HasKey ("MusicSetting"));
        Play.Run ("click back", "frames 1");
        Assert.Equal ("menu", Engine.sceneName);
        Play.Run ("load options", "click hand", "frames 1");
        Assert.Equal ("HandSelect", Engine.sceneName);
    }

    [Fact]
    public void SoundCheckerMakesOneMusicAndFollowsSettings () {
        // Two frames in, the menu has one music object tagged BackMusic.
        Play.Run ("load menu", "frames 2");
        Assert.Single (GameObject.FindGameObjectsWithTag ("BackMusic"));

        // The checker reads SoundSetting every frame: off sets the volume to 0 and on sets it to
        // 1, and MusicSetting off removes the music object.
        PlayerPrefs.SetString ("SoundSetting", "off");
        Play.Run ("frames 1");
        Assert.Equal (0, AudioListener.volume);
        PlayerPrefs.SetString ("SoundSetting", "on");
        Play.Run ("frames 1");
        Assert.Equal (1, AudioListener.volume);

        PlayerPrefs.SetString ("MusicSetting", "off");
        Play.Run ("frames 1");
        Assert.Empty (GameObject.FindGameObjectsWithTag ("BackMusic"));
    }

    [Fact]
    public void SoundCheckerKeepsMusicThatIsThere () {
        // Loading without running a frame lets the test add its own BackMusic object before the
        // checker first runs; the checker keeps it rather than adding a second, and with no
        // SoundSetting saved the volume returns from 0 to 1.
        Engine.Load ("options");
        new GameObject ("playing").tag = "BackMusic";
        AudioListener.volume = 0;
        Play.Run ("frames 1");
        Assert.Single (GameObject.FindGameObjectsWithTag ("BackMusic"));
        Assert.Equal (1, AudioListener.volume);
    }

    [Fact]
    public void GameOverShowsSavedScoresPlacesCoinAndLeaves () {
        // With no coins saved, the coins label reads 0.
        PlayerPrefs.SetInt ("SlingScore", 7);
        PlayerPrefs.SetInt ("SlingHigh", 12);
        Play.Run ("load gameover");
        Assert.Equal ("7", Play.TextOf ("score"));
        Assert.Equal ("12", Play.TextOf ("high"));
        Assert.Equal ("0", Play.TextOf ("coins"));
        // The position of spinningCoin is taken as a screen point, and the coin sits at the world
        // point under it with z set to 0.
        Vector3 under = Camera.main.ScreenToWorldPoint (GameObject.Find ("spinningCoin").transform.position);
        Assert.Equal (new Vector3 (under.x, under.y, 0), GameObject.Find ("coin(Clone)").transform.position);

        Play.Run ("click retry", "frames 1");
        Assert.Equal ("game", Engine.sceneName);
        Play.Run ("load gameover", "click menu", "frames 1");
        Assert.Equal ("menu", Engine.sceneName);
    }

    [Fact]
    public void WheelMakesOneSoundForEachContact () {
        // Ten frames after loading, the wheel has made one sound; lifting it to y 2 and dropping
        // it to -2 gives a second contact and a second sound.
        Play.Run ("load menu", "frames 10");
        Assert.Equal (1, Play.Count ("wheelSound(Clone)"));
        GameObject wheel = GameObject.Find ("wheel");
        wheel.transform.position = new Vector3 (0, 2);
        Play.Run ("frames 2");
        wheel.transform.position = new Vector3 (0, -2);
        Play.Run ("frames 10");
        Assert.Equal (2, Play.Count ("wheelSound(Clone)"));
    }

    [Fact]
    public void ShowPrintsSceneTimeVolumeAndEachObject () {
        StringWriter output = new StringWriter ();
        // Host.Command writes to the given writer: show prints the scene, time scale and volume,
        // then each object with its position and state, and clicking an absent button is reported.
        Host.Command ("load options", output);
        Host.Command ("frames 1", output);
        Host.Command ("show", output);
        Host.Command ("click nothing", output);
        string shown = output.ToString ();
        Assert.Contains ("scene options, timeScale 1, volume 1", shown);
        Assert.Contains ("sound (360.00, 800.00, 0.00) on", shown);
        Assert.Contains ("no active button nothing", shown);
    }
}
