using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrusherTests {

    public CrusherTests () {
        Play.Fresh ();
    }

    // LastTime as RewardController saves it, for a shower the given seconds ago.
    static float ShowerAgo (double seconds) {
        // A value of this size held in a float keeps only steps of several seconds, so checks
        // built on it can read minutes or hours, not seconds.
        return (float) ((new DateTime (2016, 1, 1) - DateTime.Now).TotalSeconds + seconds);
    }

    static GameObject[] Meteors () {
        return GameObject.FindGameObjectsWithTag ("MeteorShower");
    }

    [Fact]
    public void PlanetOpensCrusherOnlyFiveHoursAfterTheLastShower () {
        Play.Run ("load earnCoins");
        Assert.Equal ("Planet Crusher", Play.TextOf ("planetText"));
        Play.Run ("click planet", "frames 1");
        Assert.Equal ("planetCrusher", Engine.sceneName);

        // 5 * 3600 - 600 = 17400 seconds, ten minutes short of five hours, so the text counts
        // minutes instead of naming the crusher.
        PlayerPrefs.SetFloat ("LastTime", ShowerAgo (5 * 3600 - 600));
        Play.Run ("load earnCoins");
        Assert.Matches ("^Come back in [0-9]+ minutes$", Play.TextOf ("planetText"));
        PlayerPrefs.SetFloat ("LastTime", ShowerAgo (0));
        // No reload: the text follows LastTime on the next frame, and a shower just now reads as
        // whole hours.
        Play.Run ("frames 1");
        Assert.Equal ("Come back in 5 hours", Play.TextOf ("planetText"));
        // While the wait lasts, clicking the planet stays on earnCoins.
        Play.Run ("click planet", "frames 1");
        Assert.Equal ("earnCoins", Engine.sceneName);
    }

    [Fact]
    public void LaunchSendsTwentyFiveMeteorsFromAboveTheTop () {
        Play.Run ("load planetCrusher", "click launch");
        Assert.False (Play.Get<Button> ("launch").interactable);
        Assert.Equal ("Launching... ", Play.TextOf ("launchText"));
        Assert.True (PlayerPrefs.HasKey ("LastTime"));
        GameObject first = Assert.Single (Meteors ());
        Assert.Equal (Camera.main.ScreenToWorldPoint (new Vector2 (0, Screen.height + 20)).y, first.transform.position.y, 4);

        Play.Run ("frames 2");
        Assert.True (first.GetComponent<Rigidbody> ().velocity.y < 0);
        // 150 frames after the launch the shower is complete at 25, each of mass 4.
        Play.Run ("frames 148");
        Assert.Equal (25, Meteors ().Length);
        foreach (GameObject meteor in Meteors ()) {
            Assert.Equal (4, meteor.GetComponent<GravityAttraction> ().Mass);
        }
    }

    [Fact]
    public void KnockedOffMassEarnsCoinsAfterFifteenSecondsThenBodiesFreeze () {
        PlayerPrefs.SetInt ("Currency", 50);
        Engine.Load ("planetCrusher");
        // A planet too heavy to be crushed, so that a body is left to freeze.
        GravityAttraction planet = Play.Get<GravityAttraction> ("planet");
        planet.scaleWithMass = false;
        planet.Mass = 1000;
        Play.Run ("frames 1", "click launch", "frames 2");
        // The first meteor, put on the asteroid (mass 10) three times, knocks off 4 each time.
        Transform meteor = Meteors ()[0].transform, asteroid = GameObject.Find ("asteroid").transform;
        meteor.position = asteroid.position;
        Play.Run ("frames 2");
        Assert.Equal (6, asteroid.GetComponent<GravityAttraction> ().Mass);
        Assert.Equal ("32*10^1 kg", Play.TextOf ("mass"));
        for (int i = 0; i < 2; i++) {
            // Moved off between hits so the pair stops touching; the physics reports only a
            // contact that is new.
            meteor.position = new Vector3 (-2, -4);
            Play.Run ("frames 2");
            meteor.position = asteroid.position;
            Play.Run ("frames 2");
        }
        // 10 - 4 - 4 leaves 2, so the third hit removes the asteroid.
        Assert.True (asteroid == null);
        // Counting from the launch this makes 899 frames, and the reward is still pending until
        // the 900th.
        Play.Run ("frames 887");
        Assert.Equal ("Launching... ", Play.TextOf ("launchText"));
        Play.Run ("frames 1");
        int earned = PlayerPrefs.GetInt ("Currency") - 50;
        Assert.True (earned > 0);
        Assert.Equal ("You earned " + earned + " coins!", Play.TextOf ("launchText"));

        // RewardController freezes them on its next Update.
        Play.Run ("frames 1");
        Vector3 at = planet.transform.position;
        Play.Run ("frames 60");
        Assert.True (planet.isStatic);
        Assert.Equal (at, planet.transform.position);
    }

    [Fact]
    public void ThirtiethMeteorRemovesTheFurthestUpOrRight () {
        Play.Run ("load planetCrusher", "click launch", "frames 150");
        RewardController reward = Play.Get<RewardController> ("RewardController");
        SelfDestruct tracked = Play.Get<SelfDestruct> ("RewardController");
        reward.GenerateShower ();
        // 25 from the launch plus a second shower reach 30, and SelfDestruct removes one on its
        // next frame.
        while (tracked.meteors.Count < 30) {
            Play.Run ("frames 1");
        }
        // Held still, so that the furthest is the same when SelfDestruct looks.
        Time.timeScale = 0;
        GameObject furthest = tracked.meteors[0];
        foreach (GameObject meteor in tracked.meteors) {
            Vector3 p = meteor.transform.position, f = furthest.transform.position;
            // Furthest means the larger of x and y, so a meteor far up or far right wins.
            if (Mathf.Max (p.x, p.y) > Mathf.Max (f.x, f.y)) {
                furthest = meteor;
            }
        }
        Play.Run ("frames 1");
        Assert.Equal (29, tracked.meteors.Count);
        Assert.True (furthest == null);
        Assert.Equal (29, Meteors ().Length);
    }

    [Fact]
    public void BackLoadsEarnCoins () {
        Play.Run ("load planetCrusher", "click back", "frames 1");
        Assert.Equal ("earnCoins", Engine.sceneName);
    }
}
