/*
 * Drives the game scene through scripted presses, drags and frame steps, and checks the tutorial,
 * planet dragging, comet scoring, black holes, pausing and the death sequence. Each test starts
 * from a fresh launch through the constructor. Most then reach live play through Started, which
 * skips the tutorial, starts play with a press and clears the scene's comets, so that only comets
 * a test places count. Pass moves such a comet into the atmosphere and back out; that pass is the
 * unit that later score assertions count in. Frame counts matter because the time scale moves
 * between 0, 0.05, 0.2 and 0.6.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests {

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset of saved prefs, time, input and the
    /// random seed runs before every one.
    /// </summary>
    public GameTests () {
        Play.Fresh ();
    }

    // A later launch, started by a press, with the comets held back so that only the test's own come.
    static GameController Started () {
        // Any value under this key marks a later launch, which skips the tutorial and waits frozen
        // for a touch, as LaterLaunchWaitsFrozenThenFollowsTheDrag shows.
        PlayerPrefs.SetInt ("IHaveAlreadyPlayedThisGame", 1);
        Play.Run ("load game");
        GameController game = Play.Get<GameController> ("GameController");
        // Set before the press so the round starts with it at zero;
        // BlackHolesComeAtTenWithWarningThenAtThirtyRaisingMp later expects it to reach 1.
        game.mp = 0;
        // The press unfreezes time, taking it from 0 to 0.6, and starts the round.
        Play.Run ("press 0 0", "frames 1", "release");
        // Comets present at the start carry the MassObject tag; removing them keeps the score and
        // black hole counts tied to the test's own passes.
        foreach (GameObject comet in GameObject.FindGameObjectsWithTag ("MassObject")) {
            Object.Destroy (comet);
        }
        // One frame lets the destroyed comets leave the scene before the test adds its own.
        Play.Run ("frames 1");
        return game;
    }

    // Brings a comet from the scene's prefab into the atmosphere, gap from the planet's surface,
    // then out again. At 0.6 speed with the default fixed step, physics runs every other frame.
    static GameObject Pass (GameObject prefab, float gap) {
        Transform player = GameObject.Find ("Player").transform;
        GameObject comet = Object.Instantiate (prefab);
        // Going by the comment above, 0.65 is the distance from the planet's centre to its
        // surface, so a gap of 0.3 places the comet at 0.95; a gap of 0.1 counts as a close flyby
        // and 0.3 does not.
        comet.transform.position = player.position + new Vector3 (0.65f + gap, 0);
        // Two frames make sure at least one physics step sees the comet inside the atmosphere.
        Play.Run ("frames 2");
        // Moving it 3 units out ends the pass, and that is when the score is given.
        comet.transform.position = player.position + new Vector3 (3, 0);
        Play.Run ("frames 2");
        Object.Destroy (comet);
        return comet;
    }

    [Fact]
    public void FirstLaunchRunsTheTutorial () {
        Play.Run ("load game");
        // A first launch, with no saved key, starts at time scale 0.2 with one comet beyond the
        // right screen edge moving left.
        Assert.Equal (0.2f, Time.timeScale);
        GameObject comet = GameObject.Find ("comet(Clone)");
        Assert.True (comet.transform.position.x > Camera.main.ScreenToWorldPoint (new Vector2 (Screen.width, 0)).x);
        Assert.True (comet.GetComponent<Rigidbody> ().velocity.x < 0);
        Play.Run ("frames 1");
        Assert.Contains ("Welcome to the universe!", Play.Texts ());
        // The tutorial text changes every 180 frames; the finger hint and the placeholder planet
        // appear only at the second step, when time slows to 0.05.
        Play.Run ("frames 180");
        Assert.Contains ("This is your planet", Play.Texts ());
        Assert.Null (GameObject.Find ("finger(Clone)"));
        Play.Run ("frames 180");
        Assert.NotNull (GameObject.Find ("finger(Clone)"));
        Assert.NotNull (GameObject.Find ("PlayerPlaceholder(Clone)"));
        Assert.Equal (0.05f, Time.timeScale);

        // The drag is 320 pixels upward, and at 10 world units per 1280 pixels that moves the
        // planet 2.5 units, ending at y 0.5.
        Play.Run ("press 360 384", "frames 1", "move 360 704", "frames 1", "release");
        Assert.Equal (new Vector3 (0, 0.5f), GameObject.Find ("Player").transform.position);
        Assert.Equal (0.6f, Time.timeScale);
        Assert.Null (GameObject.Find ("finger(Clone)"));
        Assert.False (Play.Get<Text> ("dist").enabled);
        // After 900 frames at 0.6, the distance label, the pause button and further comets have
        // appeared.
        Play.Run ("frames 900");
        Assert.True (Play.Get<Text> ("dist").enabled);
        Assert.NotNull (GameObject.Find ("pause"));
        Assert.True (Play.Count ("comet(Clone)") + Play.Count ("special comet(Clone)") > 1);
    }

    [Fact]
    public void ATouchAlsoReportedAsAMousePressRunsTheTutorialOnce () {
        // The touch and the mouse press land at the same point in the same frame; the assertions
        // check that each later tutorial line is shown once and not doubled by the two inputs.
        Play.Run ("load game", "frames 361", "touch 360 384", "press 360 384", "frames 1", "move 360 704", "frames 1", "release", "frames 900");
        Assert.Single (Play.Texts ().FindAll (t => t == "Close flybys gives double points"));
        Assert.Single (Play.Texts ().FindAll (t => t == "Now it's time for you to take control of your planet"));
    }

    [Fact]
    public void LaterLaunchWaitsFrozenThenFollowsTheDrag () {
        PlayerPrefs.SetInt ("IHaveAlreadyPlayedThisGame", 1);
        Play.Run ("load game", "frames 30");
        Transform player = GameObject.Find ("Player").transform;
        // Thirty frames in, time is still stopped and the touch prompt is shown instead of
        // tutorial text.
        Assert.Equal (0, Time.timeScale);
        Assert.True (Play.Get<Text> ("touch").enabled);
        Assert.Null (GameObject.Find ("tutorialText(Clone)"));

        // Grabbed 40 pixels right of its centre, the planet keeps that offset.
        Play.Run ("press 400 384", "frames 1");
        Assert.Equal (0.6f, Time.timeScale);
        Assert.False (Play.Get<Text> ("touch").enabled);
        Play.Run ("move 500 640", "frames 1");
        // The 100-pixel move right is 100 × 5.625 / 720 = 0.78125 world units, and the 256 pixels
        // up are 256 × 10 / 1280 = 2 units, which lands the planet at y 0.
        Assert.Equal (0.78125f, player.position.x, 4);
        Assert.Equal (0, player.position.y, 4);
        // Past the right edge it keeps its x and still follows up and down.
        Play.Run ("move 800 900", "frames 1");
        Assert.Equal (0.78125f, player.position.x, 4);
        // The further 260 pixels up give 2 + 260 × 10 / 1280 = 2.03125, while x stays where it
        // was.
        Assert.Equal (2.03125f, player.position.y, 4);

        // After the release, a touch starts a new drag from where the planet is, so the 100 and
        // 200 pixel moves add to its position rather than jumping it to the touch point.
        Play.Run ("release", "touch 100 100", "frames 1", "move 200 300", "frames 1");
        Assert.Equal (0.78125f + 100 * 5.625f / 720, player.position.x, 4);
        Assert.Equal (2.03125f + 200 * 10f / 1280, player.position.y, 4);
    }

    [Fact]
    public void CometIsPulledSpunWooshedMeasuredAndScoredOncePerPass () {
        GameController game = Started ();
        // The comet is placed 0.9 from the centre, inside the atmosphere; two frames give a
        // physics step that pulls it toward the planet and spins it.
        GameObject comet = Object.Instantiate (game.cometPrefab);
        Transform player = GameObject.Find ("Player").transform;
        comet.transform.position = player.position + new Vector3 (0.9f, 0);
        Play.Run ("frames 2");
        Assert.True (comet.GetComponent<Rigidbody> ().velocity.x < 0);
        Assert.NotEqual (0, comet.GetComponent<Rigidbody> ().angularVelocity.z);
        Assert.Equal (1, Play.Count ("woosh(Clone)"));
        Assert.True (comet.GetComponent<ParticleSystem> ().isPlaying);
        // While it is inside, the distance label reads 250m at this distance and the comet's
        // particle trail plays.
        Assert.Equal ("250m", Play.TextOf ("dist"));

        comet.transform.position = player.position + new Vector3 (3, 0);
        Play.Run ("frames 2");
        // Leaving the atmosphere adds one point, spawns a "+1" text and one score effect, and
        // clears the distance label.
        Assert.Equal ("1", Play.TextOf ("score"));
        Assert.Contains ("+1", Play.Texts ());
        Assert.Equal (1, Play.Count ("scoreEffect(Clone)"));
        Assert.Equal ("", Play.TextOf ("dist"));

        // Back through within a second of its last score, it gives none.
        comet.transform.position = player.position + new Vector3 (0.9f, 0);
        Play.Run ("frames 2");
        comet.transform.position = player.position + new Vector3 (3, 0);
        Play.Run ("frames 2");
        Assert.Equal ("1", Play.TextOf ("score"));
        // After 120 frames the score effect has been removed.
        Play.Run ("frames 120");
        Assert.Equal (0, Play.Count ("scoreEffect(Clone)"));
    }

    [Fact]
    public void SpecialCometAndCloseCallScoreTwo () {
        GameController game = Started ();
        // The special comet gives 2 at an ordinary gap, a gap of 0.1 doubles an ordinary comet and
        // sets DoubleScoreColor, and a gap of 0.3 gives the usual 1, for 2 + 2 + 1 = 5.
        Pass (game.specialCometPrefab, 0.3f);
        Assert.Equal ("2", Play.TextOf ("score"));
        Pass (game.cometPrefab, 0.1f);
        Assert.Equal ("4", Play.TextOf ("score"));
        Assert.Equal (new Color (1, 0.8f, 0), Play.Get<PlayerController> ("Player").DoubleScoreColor);
        Pass (game.cometPrefab, 0.3f);
        Assert.Equal ("5", Play.TextOf ("score"));
    }

    [Fact]
    public void BlackHolesComeAtTenWithWarningThenAtThirtyRaisingMp () {
        GameController game = Started ();
        // Nine single-point passes leave the score at 9 with no black hole; the tenth brings one
        // and saves the seen key.
        for (int i = 0; i < 9; i++) {
            Pass (game.cometPrefab, 0.3f);
        }
        Assert.False (game.CometInScene);
        Pass (game.cometPrefab, 0.3f);
        Assert.True (game.CometInScene);
        Assert.True (PlayerPrefs.HasKey ("IHaveAlreadySeenABlackHole"));
        // CometGeneration on the GameController holds the current black hole in instance.
        CometGeneration holes = Play.Get<CometGeneration> ("GameController");
        Assert.Contains ("Comet", holes.instance.name);

        // The planet drifts toward it, and the score turns white while it is on side 2.
        Transform player = GameObject.Find ("Player").transform;
        float before = Vector3.Distance (player.position, holes.instance.transform.position);
        // Forcing side 2 makes the planet drift more than 0.05 units toward the hole within 10
        // frames and turns the score white.
        holes.publicSide = 2;
        Play.Run ("frames 10");
        Assert.True (Vector3.Distance (player.position, holes.instance.transform.position) < before - 0.05f);
        Assert.Equal (Color.white, Play.Get<Text> ("score").color);
        // By 180 frames the "Watch out!" warning is shown and time has slowed to 0.05.
        Play.Run ("frames 170");
        Assert.Contains ("Watch out!", Play.Texts ());
        Assert.Equal (0.05f, Time.timeScale);

        // Past the screen's edge it is gone.
        holes.instance.transform.position = new Vector3 (0, -20);
        Play.Run ("frames 2");
        Assert.False (game.CometInScene);
        Assert.Equal (Color.black, Play.Get<Text> ("score").color);
        // Twenty more passes take the score from 10 to 30, which brings another black hole and
        // raises mp from 0 to 1.
        for (int i = 0; i < 20; i++) {
            Pass (game.cometPrefab, 0.3f);
        }
        Assert.True (game.CometInScene);
        Assert.Equal (1, game.mp);
    }

    [Fact]
    public void DoubleScoreJumpingOverTenStillBringsTheBlackHole () {
        GameController game = Started ();
        for (int i = 0; i < 9; i++) {
            Pass (game.cometPrefab, 0.3f);
        }
        // The special comet takes the score from 9 to 11 without landing on 10, and the black hole
        // still appears.
        Pass (game.specialCometPrefab, 0.3f);
        Assert.Equal ("11", Play.TextOf ("score"));
        Assert.True (game.CometInScene);
    }

    [Fact]
    public void PauseFreezesAndResumeRunsAtPointSix () {
        Started ();
        // Pausing stops time, disables the pause button and shows the alert with its background;
        // resume restores 0.6 and removes both.
        Play.Run ("click pause");
        Assert.Equal (0, Time.timeScale);
        Assert.False (Play.Get<Button> ("pause").interactable);
        Assert.NotNull (GameObject.Find ("alert"));
        Assert.NotNull (GameObject.Find ("background"));
        Play.Run ("click resume", "frames 1");
        Assert.Equal (0.6f, Time.timeScale);
        Assert.True (Play.Get<Button> ("pause").interactable);
        Assert.Null (GameObject.Find ("alert"));
        Assert.Null (GameObject.Find ("background"));
    }

    [Fact]
    public void DeathZoomsInThenSavesAndEndsTheRound () {
        // A high score of 100 stays above this round's score of 1, and preMat 3 picks the comet3
        // texture for the round.
        PlayerPrefs.SetInt ("SlingHigh", 100);
        PlayerPrefs.SetInt ("preMat", 3);
        GameController game = Started ();
        Assert.Equal ("comet3", Scenes.cometMaterial.mainTexture.name);
        Pass (game.cometPrefab, 0.3f);
        Transform player = GameObject.Find ("Player").transform;
        // At 0.5 from the centre the comet is within the 0.65 surface distance that Pass uses, so
        // it hits the planet.
        Object.Instantiate (game.cometPrefab).transform.position = player.position + new Vector3 (0.5f, 0);
        Play.Run ("frames 2");
        // The hit starts the planet's particles and slows time to 0.2.
        Assert.True (Play.Get<ParticleSystem> ("Player").isPlaying);
        Assert.Equal (0.2f, Time.timeScale);
        Play.Run ("frames 50");
        // Fifty frames on, the camera has zoomed to size 2.5 and centred on the planet at z -10.
        Assert.Equal (2.5f, Camera.main.orthographicSize, 3);
        Assert.True (Vector3.Distance (new Vector3 (player.position.x, player.position.y, -10), Camera.main.transform.position) < 0.001f);
        // The scene is still game 160 frames after the hit and gameover at 180, by which point
        // score 1, the unchanged high of 100 and a coins key are saved and the comet texture is
        // back to comet0.
        Play.Run ("frames 110");
        Assert.Equal ("game", Engine.sceneName);
        Play.Run ("frames 20");
        Assert.Equal ("gameover", Engine.sceneName);
        Assert.Equal (1, PlayerPrefs.GetInt ("SlingScore"));
        Assert.Equal (100, PlayerPrefs.GetInt ("SlingHigh"));
        Assert.True (PlayerPrefs.HasKey ("SlingCoins"));
        Assert.Equal ("comet0", Scenes.cometMaterial.mainTexture.name);
    }
}
