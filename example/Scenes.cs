// The game's scenes, built in code as the engine would load them: only the objects that the scripts
// look up or are handed, by the names they use, with blank placeholder art.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene is a method that makes its objects and hands scripts their fields; Register maps
/// scene names to these methods for the engine to call on a load.
/// </summary>
public static class Scenes {

    // The comets' looks and their material are assets, shared by every scene.
    static Texture2D[] cometTextures = Textures ("comet", 6);
    /// <summary>
    /// Static fields start in the order written, so the textures exist before this line takes the
    /// first one; with the two swapped, cometTextures would still be null here and the index would
    /// throw. Being static, the one material carries a look set by ChangeTexture into later scenes
    /// and into the shop's preview.
    /// </summary>
    public static Material cometMaterial = new Material { mainTexture = cometTextures[0] };

    public static void Register () {
        // Each key is the name that Engine.Load and the Load buttons pass; assigning through the
        // indexer replaces any builder already stored under the same name.
        Engine.scenes["menu"] = Menu;
        Engine.scenes["options"] = Options;
        Engine.scenes["gameover"] = GameOver;
        Engine.scenes["game"] = Game;
        Engine.scenes["shop"] = ShopScene;
        Engine.scenes["earnCoins"] = EarnCoins;
        Engine.scenes["planetCrusher"] = PlanetCrusher;
    }

    static void Menu () {
        Sound ();
        // Interface objects are placed in screen pixels, where 360 is half the 720-pixel width
        // that the Screen class gives, while bodies such as the wheel are placed in world units
        // around the camera.
        Click ("play", 360, 800, Load ("game"));
        Click ("shop", 360, 680, Load ("shop"));
        Click ("options", 360, 560, Load ("options"));
        Click ("earn", 360, 440, Load ("earnCoins"));
        GameObject wheel = Make ("wheel", 0, -2);
        wheel.AddComponent<CircleCollider2D> ();
        wheel.AddComponent<WheelSound> ().soundPrefab = Engine.Prefab ("wheelSound");
        Make ("ground", 0, -3.5f).AddComponent<CircleCollider2D> ().radius = 1.1f;
    }

    static void Options () {
        OptionsController options = Make ("OptionsController").AddComponent<OptionsController> ();
        options.soundCheck = Make ("sound", 360, 800).AddComponent<Toggle> ();
        options.musicCheck = Make ("music", 360, 700).AddComponent<Toggle> ();
        Click ("erase", 360, 500, options.EraseData);
        Click ("back", 100, 1200, options.GoBack);
        Click ("hand", 360, 400, options.HandPick);
        Sound ();
    }

    static void Sound () {
        GameObject music = Engine.Prefab ("backMusic");
        music.tag = "BackMusic";
        Make ("SoundChecker").AddComponent<SoundChecker> ().soundInstance = music;
    }

    static void GameOver () {
        MainCamera ();
        RetryController retry = Make ("RetryController").AddComponent<RetryController> ();
        retry.scoreTxt = Label ("score", 360, 900, "");
        retry.highTxt = Label ("high", 360, 800, "");
        retry.coinTxt = Label ("coins", 400, 700, "");
        Click ("retry", 360, 400, retry.GoPlay);
        Click ("menu", 360, 300, retry.GoMenu);
        Make ("spinningCoin", 320, 700).AddComponent<SpinningCoin> ().coin = Engine.Prefab ("coin");
    }

    static void Game () {
        MainCamera ();
        // Made first, so that the comet look is on the material before the first comet starts.
        GameObject controller = Make ("GameController");
        controller.tag = "GameController";
        GameController game = controller.AddComponent<GameController> ();
        game.cometPrefab = Comet ("comet", false);
        game.specialCometPrefab = Comet ("special comet", true);
        // The black hole's name holds "Comet", which keeps it out of the woosh and the distance.
        GameObject blackHole = Engine.Prefab ("Comet");
        // The weight of 1 only becomes the rigidbody's mass, which sets how far a force moves the
        // body; how hard it pulls comes from GravityAttraction.Mass, which Start takes from the
        // drawn size of 1.2. Being static, it pulls comets but has its own velocity zeroed each
        // physics step.
        Body (blackHole, "MassObject", 1.2f, 1).isStatic = true;
        controller.AddComponent<CometGeneration> ().blackHolePrefab = blackHole;
        ChangeTexture looks = controller.AddComponent<ChangeTexture> ();
        looks.cometMaterial = cometMaterial;
        looks.textures = cometTextures;

        GameObject canvas = Make ("Canvas");
        PauseController pause = Make ("_PauseController").AddComponent<PauseController> ();
        // The pause button's object is kept on the pause controller and handed on to the player
        // controller as well, so both scripts refer to the one icon.
        pause.pauseIcon = Click ("pause", 660, 1220, pause.Pause, canvas).gameObject;
        pause.alertBox = Make ("alert", 360, 640, canvas);
        // The resume button is made as a child of the alert box, so it is placed under that box.
        Click ("resume", 360, 600, pause.Resume, pause.alertBox);
        pause.background = Make ("background", 360, 640, canvas);
        // The alert and background are hidden only after the resume button is under the alert, and
        // stay hidden until something sets them active again.
        pause.alertBox.SetActive (false);
        pause.background.SetActive (false);

        GameObject player = Make ("Player", 0, -2);
        PlayerController pc = player.AddComponent<PlayerController> ();
        pc.scoreTxt = Label ("score", 360, 1200, "", canvas);
        pc.touchTxt = Label ("touch", 360, 400, "Touch to start", canvas);
        pc.distTxt = Label ("dist", 360, 1120, "", canvas);
        pc.pauseIcon = pause.pauseIcon;
        pc.canvas = canvas;
        pc.TxtPrefab = Engine.Prefab ("scoreText");
        pc.TxtPrefab.AddComponent<Text> ();
        pc.TxtTutorialPrefab = Engine.Prefab ("tutorialText");
        pc.TxtTutorialPrefab.AddComponent<Text> ();
        pc.DoubleScoreColor = new Color (1, 0.8f, 0);
        pc.ScorePrefab = Engine.Prefab ("scoreEffect");
        pc.ScorePrefab.AddComponent<ParticleSystem> ();
        pc.ScorePrefab.AddComponent<ParticleBehaviour> ();
        pc.WooshSound = Engine.Prefab ("woosh");
        pc.timescale = 0.6f;
        pc.InAtmosphere = new List<GameObject> ();
        pc.finger = Engine.Prefab ("finger");
        pc.finger.AddComponent<rotate_back_and_forth> ();
        pc.playerPlaceholder = Engine.Prefab ("PlayerPlaceholder");
        Draw (player, 1);
        player.AddComponent<PlayerSkinUpdater> ().sprites = Sprites ("planet", 6);
        // Two spheres on the player: the trigger of radius 1 reaches past the solid collider of
        // radius 0.5, so a comet crosses the trigger before it can hit the planet.
        SphereCollider air = player.AddComponent<SphereCollider> ();
        air.isTrigger = true;
        air.radius = 1;
        player.AddComponent<SphereCollider> ().radius = 0.5f;
        player.AddComponent<ParticleSystem> ();
        // The player has no Rigidbody; the static branch of GravityAttraction.FixedUpdate checks
        // for one, so the player pulls without being moved.
        player.AddComponent<GravityAttraction> ().isStatic = true;
        // The atmosphere is a child of the player at the same point, drawn at size 2 around the
        // planet of size 1.
        GameObject atmosphere = Make ("atmosphere", 0, -2, player);
        Draw (atmosphere, 2);
        atmosphere.AddComponent<PlayerAtmosUpdater> ().sprites = Sprites ("atmosphere", 6);
    }

    static GameObject Comet (string name, bool special) {
        GameObject comet = Engine.Prefab (name);
        // Comets are small bodies of size 0.3; the special flag is the only difference between the
        // two comet templates.
        Body (comet, "MassObject", 0.3f, 1).specielComet = special;
        comet.AddComponent<ParticleSystem> ();
        comet.AddComponent<SpriteUpdater> ().CometTexture = cometMaterial;
        comet.AddComponent<TorqueOnStart> ();
        return comet;
    }

    static void ShopScene () {
        GameObject shopObject = Make ("Shop");
        shopObject.tag = "GameController";
        Shop shop = shopObject.AddComponent<Shop> ();
        shop.box = Make ("box", 360, 640);
        shop.hideImage = Make ("hideImage", 360, 640);
        // Both answers go to the one shop method, told apart only by the string "yes" or "no".
        Click ("yes", 260, 560, () => shop.buy ("yes"));
        Click ("no", 460, 560, () => shop.buy ("no"));
        Label ("NotEnough", 360, 700, "Not enough coins");
        Label ("Sure?", 360, 700, "Are you sure?");
        Label ("Amount", 600, 1220, "");
        Click ("money", 100, 1220, shop.ezMoney);
        ShopContentManager tabs = Make ("ShopContentManager").AddComponent<ShopContentManager> ();
        tabs.selectColor = new Color (1, 0.8f, 0);
        tabs.TabText = Label ("tab", 360, 1100, "");
        tabs.Buttons = new Button[3];
        string[] names = { "PLANETS", "COMETS", "ATMOSPHERES" };
        for (int i = 0; i < 3; i++) {
            // The name is copied into a variable made fresh on each pass, because the lambdas
            // would otherwise all share the loop counter i, which is 3 by the time a tab is
            // clicked and would index past the end of names.
            string focus = names[i];
            // The three tabs sit side by side at x 160, 360 and 560.
            tabs.Buttons[i] = Click (focus, 160 + 200 * i, 1000, () => tabs.SetFocus (focus));
        }
        tabs.PlanetItems = Items (shop, "PLANETS", "earth", "Earth", "gas planet", "Gas Planet", "fantasy", "Fantasy", "toxic", "Toxic", "ice age", "Ice Age", "ring", "Ring");
        tabs.CometItems = Items (shop, "COMETS", "defaultComet", "Default Comet", "purple", "Purple", "pink", "Pink", "green", "Green", "frozen", "Frozen", "desert", "Desert");
        tabs.AtmosItems = Items (shop, "ATMOSPHERES", "blue", "Blue", "amber", "Amber", "coral", "Coral", "sprouting", "Sprouting", "icy", "Icy", "golden", "Golden");
        GameObject preview = Make ("comet preview", 360, 200);
        Draw (preview, 1);
        preview.AddComponent<SpriteUpdater> ().CometTexture = cometMaterial;
    }

    // One tab's items, given as pairs of object name and purchase name. The first look is free, the
    // others cost 100 a step.
    static GameObject Items (Shop shop, string category, params string[] items) {
        GameObject group = Make (category.ToLower ());
        // Each pair makes one item, so an odd name at the end is dropped by the integer division;
        // the twelve strings given for each tab make six items.
        for (int i = 0; i < items.Length / 2; i++) {
            // Three columns 200 apart and rows 250 apart: item 4 lands at x 160 + 200 × 1 = 360
            // and y 800 − 250 × 1 = 550.
            float x = 160 + 200 * (i % 3), y = 800 - 250 * (i / 3);
            Button button = Make (items[2 * i], x, y, group).AddComponent<Button> ();
            ChangeMaterial item = button.gameObject.AddComponent<ChangeMaterial> ();
            item.category = category;
            item.index = i;
            item.purchaseName = items[2 * i + 1];
            // The price is a child of its button, 80 below it: item 0 shows "Select" and item 3
            // shows "300".
            Text price = Label ("price", x, y - 80, i == 0 ? "Select" : (100 * i).ToString (), button.gameObject);
            // The look is picked before the shop tries to sell it.
            button.onClick.AddListener (item.Pick);
            // price is declared inside the loop body, so each listener passes its own item's label
            // to tryBuy.
            button.onClick.AddListener (() => shop.tryBuy (price));
        }
        return group;
    }

    static void EarnCoins () {
        PlanetTimer timer = Make ("PlanetTimer").AddComponent<PlanetTimer> ();
        timer.PlanetText = Label ("planetText", 360, 800, "");
        timer.PlanetButton = Click ("planet", 360, 640, Load ("planetCrusher"));
    }

    static void PlanetCrusher () {
        // The bodies come first, so that their mass is set before RewardController adds it up.
        Body (Make ("planet", 0, -1.5f), "SingleMass", 3, 10000);
        // A rigidbody mass of 10000 makes the forces, which are figured from drawn sizes, barely
        // move these three bodies.
        Body (Make ("moon", -1.6f, 2.5f), "MassObject", 1.4f, 10000);
        Body (Make ("asteroid", 1.7f, 1.5f), "MassObject", 1, 10000);
        MainCamera ();
        GameObject controller = Make ("RewardController");
        RewardController reward = controller.AddComponent<RewardController> ();
        controller.AddComponent<SelfDestruct> ();
        reward.CoinTxt = Label ("coins", 600, 1220, "");
        reward.MassText = Label ("mass", 360, 1150, "");
        reward.LaunchButton = Click ("launch", 360, 100, reward.GenerateShower);
        // The launch text sits on the launch button, at the same point, as a child of it.
        Label ("launchText", 360, 100, "Launch", reward.LaunchButton.gameObject);
        Click ("back", 100, 1220, reward.GoBack);
        reward.massPrefab = Engine.Prefab ("meteor");
        // The meteor template is built like any other body, with size 0.2 and a rigidbody mass of
        // 4.
        Body (reward.massPrefab, "Untagged", 0.2f, 4);
    }

    static GameObject Make (string name, float x = 0, float y = 0, GameObject parent = null) {
        // The parent is set before the position, and transform.position is in world space, so the
        // x and y given are world coordinates even for a child.
        GameObject go = new GameObject (name);
        if (parent != null) {
            go.transform.SetParent (parent.transform);
        }
        go.transform.position = new Vector3 (x, y);
        return go;
    }

    static void MainCamera () {
        // At z −10 the camera is in front of the objects at z 0. With the stub camera's size of 5,
        // screen point (0, 0) maps to world (−2.8125, −5), since the half width is 5 × 720 / 1280,
        // and (360, 640) maps to the camera's own x and y.
        Make ("Main Camera").AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
    }

    static Text Label (string name, float x, float y, string text, GameObject parent = null) {
        Text label = Make (name, x, y, parent).AddComponent<Text> ();
        label.text = text;
        return label;
    }

    static Button Click (string name, float x, float y, Action onClick, GameObject parent = null) {
        Button button = Make (name, x, y, parent).AddComponent<Button> ();
        button.onClick.AddListener (onClick);
        return button;
    }

    static Action Load (string scene) {
        // The lambda captures the scene's name and loads it only when clicked, not while the scene
        // is being built.
        return () => SceneManager.LoadScene (scene);
    }

    // A body with mass: drawn at its size, a solid collider as wide, and a rigidbody.
    static GravityAttraction Body (GameObject go, string tag, float size, float weight) {
        go.tag = tag;
        Draw (go, size);
        // The collider's radius is half the drawn size, so it is as wide as the sprite.
        go.AddComponent<SphereCollider> ().radius = size / 2;
        go.AddComponent<Rigidbody> ().mass = weight;
        return go.AddComponent<GravityAttraction> ();
    }

    static void Draw (GameObject go, float size) {
        go.AddComponent<SpriteRenderer> ().size = Vector3.one * size;
    }

    static Texture2D[] Textures (string name, int count) {
        Texture2D[] textures = new Texture2D[count];
        for (int i = 0; i < count; i++) {
            // Each texture is a blank 1 by 1 pixel one, named by its index, such as "comet0" to
            // "comet5", the names that show prints for sprites.
            textures[i] = new Texture2D (1, 1) { name = name + i };
        }
        return textures;
    }

    static Sprite[] Sprites (string name, int count) {
        return Array.ConvertAll (Textures (name, count), t => Sprite.Create (t, new Rect (0, 0, 1, 1), new Vector2 (0.5f, 0.5f)));
    }
}
