/*
 * Drives the player's planet: it follows a single touch or mouse drag within the screen, drifts
 * toward a comet while one exists, and scores when tracked objects leave its trigger. Start either
 * runs a first-launch tutorial or starts generation with time frozen until the first input. The
 * tutorial and the black-hole warning are sets of coroutines started together with real-time
 * delays that show text and change Time.timeScale and Time.fixedDeltaTime. The tutorial,
 * black_hole_tutorial and dead flags decide which Update branch runs and whether input may reset
 * the time scale. A lethal collision leads through a camera zoom to EndScene, which saves results
 * and loads the game-over scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class PlayerController : MonoBehaviour {
  public Text scoreTxt, touchTxt, distTxt;
  public GameObject pauseIcon, canvas;
  public GameObject TxtPrefab, TxtTutorialPrefab;
  private Color DefaultColor;
  public Color DoubleScoreColor;
  private GameController ControllerScript;
  private CometGeneration CometScript;
  private PauseController PauseController;
  public GameObject ScorePrefab;
  public float dist;
  private GameObject Clone;

  private bool lastPosShake;
  private Vector2 LastShakePos;
  public GameObject WooshSound;
  private int score;
  public int coins;
  /// <summary>
  /// Time scale set on every frame with one touch or a held mouse button, except during the
  /// black-hole warning; this is what releases the freeze set in Start.
  /// </summary>
  public float timescale;
  Vector2 fingerPos, clickPos;
  /// <summary>
  /// World-space screen corners computed once in Start; the drag code keeps the planet strictly
  /// between them on each axis, and they are not recomputed if the camera later moves or zooms.
  /// </summary>
  Vector2 upper_right_corner;
  Vector2 lower_left_corner;
  /// <summary>
  /// Player position minus pointer position, captured when a touch or click begins, so dragging
  /// moves the planet by the pointer's movement instead of snapping it under the pointer.
  /// </summary>
  public Vector3 offset;
  //The new system that allows for score calulation
  public List<GameObject> InAtmosphere;
  //All the tutorial logics
  private bool FirstTime = true, tutorial = false, tutorial_move_player = false, black_hole_tutorial = false;
  /// <summary>
  /// Target the planet must reach during the tutorial drag step; it equals the x and y where the
  /// placeholder is spawned.
  /// </summary>
  Vector2 placeToGo;
  public GameObject finger, playerPlaceholder;






  void Start () {
    ControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    CometScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<CometGeneration>();
    PauseController = GameObject.Find("_PauseController").GetComponent<PauseController>();
    upper_right_corner = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
    lower_left_corner = Camera.main.ScreenToWorldPoint(new Vector2(0, 0));
    // The key is written before the tutorial starts, so the tutorial plays at most once even if
    // that first run is cut short.
    if (!PlayerPrefs.HasKey("IHaveAlreadyPlayedThisGame")){
      PlayerPrefs.SetInt("IHaveAlreadyPlayedThisGame",1);
      tutorial = true;
      touchTxt.enabled = false;
      distTxt.enabled = false;
      scoreTxt.enabled = false;
      pauseIcon.SetActive(false);
      interactiveTutorial();
    }
    else{
      ControllerScript.StartGeneration();
      // Normal runs start frozen with the touch prompt shown; the first touch or click in Update
      // sets Time.timeScale to timescale.
      Time.timeScale = 0;
      touchTxt.enabled = true;
    }

  }



  // Update is called once per frame
  void Update () {
    if(!PauseController.paused){

      // The score label is refreshed on every unpaused frame, including during the tutorial and
      // after death.
      scoreTxt.text = "" + score;
      if(!tutorial && !dead){
        SetScoreTextColor();

        // Finds the tracked object whose edge is nearest the planet's edge: centre distance minus
        // half the collider width and half the planet's rendered width; null entries are skipped.
        if(InAtmosphere.Count > 0){
          float prev = float.MaxValue, diff;
          GameObject correctObj = null;
          foreach (GameObject Obj in InAtmosphere){
            if(Obj != null){
              diff = Vector3.Distance(Obj.transform.position, transform.position) - Obj.GetComponent<Collider>().bounds.size.x/2 - GetComponent<Renderer>().bounds.size.x/2;
              if(diff < prev){
                prev = diff;
                correctObj = Obj;
              }
            }
          }
          // Gaps under 1.3 units are rounded to two decimals and scaled by 1000, e.g. 0.4567
          // becomes "0.46" and then "460m". Otherwise the nearest object is dropped from the list,
          // one per frame, and the label keeps its previous text.
          if(prev < 1.3f){
            distTxt.text = (float.Parse(prev.ToString("F2"))*1000) + "m";
          } else {
              InAtmosphere.Remove(correctObj);
          }
        } else {
          distTxt.text = "";
        }

        //Mobile control system running off of touch-phases
        if(Input.touchCount == 1){
          // During the black-hole warning, input must not override the slow motion its coroutines
          // set.
          if(!black_hole_tutorial){
            Time.timeScale = timescale;
          }
          touchTxt.enabled = false;
          fingerPos = Input.GetTouch(0).position;
          Vector2 wp = Camera.main.ScreenToWorldPoint(fingerPos);
          if(Input.GetTouch(0).phase == TouchPhase.Began){
            offset = new Vector3(transform.position.x- wp.x, transform.position.y - wp.y);
          }
          // Each axis is checked separately. If only one axis stays inside, that axis follows and
          // the offset is recomputed so the blocked axis tracks from where the planet stopped:
          // with the planet held at y 4.9, a finger at y 5.5 resets offset.y to -0.6, so moving
          // the finger down 0.1 moves the planet down at once. If neither axis fits, nothing
          // moves.
          if(wp.x + offset.x > lower_left_corner.x && wp.x + offset.x < upper_right_corner.x && wp.y + offset.y > lower_left_corner.y && wp.y + offset.y < upper_right_corner.y){
            transform.position = new Vector3(wp.x + offset.x, wp.y + offset.y);
          } else if (wp.x + offset.x > lower_left_corner.x && wp.x + offset.x < upper_right_corner.x){
            transform.position = new Vector3(wp.x + offset.x, transform.position.y);
            offset = new Vector3(transform.position.x- wp.x, transform.position.y - wp.y);
          } else if (wp.y + offset.y > lower_left_corner.y && wp.y + offset.y < upper_right_corner.y){
            transform.position = new Vector3(transform.position.x, wp.y + offset.y);
            offset = new Vector3(transform.position.x- wp.x, transform.position.y - wp.y);
          }
        }

        //Screen control systems, works by moving players x and y pos to clicking points xpos and ypos
        if(Input.GetMouseButton(0)){
          if(!black_hole_tutorial){
            Time.timeScale = timescale;
          }

          touchTxt.enabled = false;
          clickPos = Input.mousePosition;
          // z is forced to 0 so only the x and y of the offset matter.
          Vector3 clickPos3d = new Vector3(Camera.main.ScreenToWorldPoint(clickPos).x, Camera.main.ScreenToWorldPoint(clickPos).y, 0);
          if(Input.GetMouseButtonDown(0)){
            offset = new Vector3(transform.position.x - clickPos3d.x, transform.position.y - clickPos3d.y);
          }

          if(clickPos3d.x + offset.x > lower_left_corner.x && clickPos3d.x + offset.x < upper_right_corner.x && clickPos3d.y + offset.y > lower_left_corner.y && clickPos3d.y + offset.y < upper_right_corner.y){
            transform.position = new Vector3(clickPos3d.x + offset.x, clickPos3d.y + offset.y);
          } else if (clickPos3d.x + offset.x > lower_left_corner.x && clickPos3d.x + offset.x < upper_right_corner.x){
            transform.position = new Vector3(clickPos3d.x + offset.x, transform.position.y);
            offset = new Vector3(transform.position.x - clickPos3d.x, transform.position.y - clickPos3d.y);
            Debug.Log("SETTING DIS");
          } else if (clickPos3d.y + offset.y  > lower_left_corner.y && clickPos3d.y + offset.y < upper_right_corner.y){
            transform.position = new Vector3(transform.position.x, clickPos3d.y + offset.y);
            offset = new Vector3(transform.position.x - clickPos3d.x, transform.position.y - clickPos3d.y);
            Debug.Log("SETTING THIS");
          }
          if(Clone != null){
            Clone.transform.position = transform.position;
          }
        }
        // While a comet is present, the planet drifts toward it at one unit per second of scaled
        // time on top of any drag, since dir is normalised and multiplied by deltaTime.
        if(ControllerScript.CometInScene){
          Vector2 dir = (CometScript.instance.transform.position - transform.position).normalized;
          transform.Translate(dir * Time.deltaTime * (1/1f));
        }
        else{
          if(Clone != null){
            Destroy(Clone);
          }
        }
        }
        else if (tutorial && tutorial_move_player){
          //Mobile control system
          if(Input.touchCount == 1){
            // In the tutorial, dragging moves the planet only vertically: x is pinned to 0 in
            // every branch, matching placeToGo's x.
            fingerPos = Input.GetTouch(0).position;
            Vector2 wp = Camera.main.ScreenToWorldPoint(fingerPos);
            if(Input.GetTouch(0).phase == TouchPhase.Began){
              Debug.Log("SETTING DIS");
              offset = new Vector3(transform.position.x- wp.x, transform.position.y - wp.y);
            }
            if(wp.x + offset.x > lower_left_corner.x && wp.x + offset.x < upper_right_corner.x && wp.y + offset.y > lower_left_corner.y && wp.y + offset.y < upper_right_corner.y){
              transform.position = new Vector3(0, wp.y + offset.y);
            } else if (wp.x + offset.x > lower_left_corner.x && wp.x + offset.x < upper_right_corner.x){
              transform.position = new Vector3(0, transform.position.y);
              offset = new Vector3(transform.position.x- wp.x, transform.position.y - wp.y);
            } else if (wp.y + offset.y > lower_left_corner.y && wp.y + offset.y < upper_right_corner.y){
              transform.position = new Vector3(0, wp.y + offset.y);
              offset = new Vector3(transform.position.x- wp.x, transform.position.y - wp.y);
            }
            // Within 0.2 units of placeToGo the step is complete: the planet snaps there and a
            // timeline starts, in real seconds from now: slow to 0.05 at 4, texts at 4 and 6,
            // speed 0.2 at 9, 0.05 with text at 12, then 0.6 and endTutorial at 15.
            if(Vector2.Distance(transform.position, placeToGo) < 0.2f){
              tutorial_move_player = false;
              transform.position = placeToGo;
              Time.timeScale = 0.6f;
              // fixedDeltaTime is measured in scaled time, so it is lowered along with timeScale
              // to keep physics steps frequent in real time; at scale 0.6 a 0.01 step comes about
              // every 17 ms of real time.
              Time.fixedDeltaTime = 0.01f;
              // Instantiate gives copies a "(Clone)" suffix, and these lookups find the spawned
              // finger image and placeholder by that name.
              Destroy(GameObject.Find("finger(Clone)"));
              Destroy(GameObject.Find("PlayerPlaceholder(Clone)"));
              StartCoroutine(changeTimeScale(0.05f, 4, 0.0005f));
              StartCoroutine(createText("Make comets slingshot through your atmosphere to get points", new Vector2(Screen.width/2, Screen.height/3.3f ),4));
              StartCoroutine(createText("Close flybys gives double points", new Vector2(Screen.width/2, Screen.height/(1.3f) ),6));
              StartCoroutine(changeTimeScale(0.2f, 9,0.003f));
              StartCoroutine(changeTimeScale(0.05f, 12, 0.0005f));
              StartCoroutine(createText("Now it's time for you to take control of your planet", new Vector2(Screen.width/2, Screen.height/3.3f ),12));
              StartCoroutine(changeTimeScale(0.6f, 15,0.01f));
              StartCoroutine(endTutorial(15));
            }
          }
          //Screen control systems
          if(Input.GetMouseButton(0)){
            clickPos = Input.mousePosition;
            Vector3 clickPos3d = new Vector3(Camera.main.ScreenToWorldPoint(clickPos).x, Camera.main.ScreenToWorldPoint(clickPos).y, 0);
            if(Input.GetMouseButtonDown(0)){
              offset = new Vector3(transform.position.x - clickPos3d.x, transform.position.y - clickPos3d.y);
            }

            if(clickPos3d.x + offset.x > lower_left_corner.x && clickPos3d.x + offset.x < upper_right_corner.x && clickPos3d.y + offset.y > lower_left_corner.y && clickPos3d.y + offset.y < upper_right_corner.y){
              transform.position = new Vector3(0, clickPos3d.y + offset.y);
            } else if (clickPos3d.x + offset.x > lower_left_corner.x && clickPos3d.x + offset.x < upper_right_corner.x){
              transform.position = new Vector3(0, transform.position.y);
            } else if (clickPos3d.y + offset.y  > lower_left_corner.y && clickPos3d.y + offset.y < upper_right_corner.y){
              transform.position = new Vector3(0, clickPos3d.y + offset.y);
            }
            // This is the same completion check as in the touch branch, for mouse input. A touch is
            // also reported as a mouse press, so it is skipped once the touch branch has completed.
            if(tutorial_move_player && Vector2.Distance(transform.position, placeToGo) < 0.2f){
              tutorial_move_player = false;
              transform.position = placeToGo;
              Time.timeScale = 0.6f;
              Time.fixedDeltaTime = 0.01f;
              Destroy(GameObject.Find("finger(Clone)"));
              Destroy(GameObject.Find("PlayerPlaceholder(Clone)"));
              StartCoroutine(changeTimeScale(0.05f, 4, 0.0005f));
              StartCoroutine(createText("Make comets slingshot through your atmosphere to get points", new Vector2(Screen.width/2, Screen.height/3.3f ),4));
              StartCoroutine(createText("Close flybys gives double points", new Vector2(Screen.width/2, Screen.height/(1.3f) ),6));
              StartCoroutine(changeTimeScale(0.2f, 9,0.003f));
              StartCoroutine(changeTimeScale(0.05f, 12, 0.0005f));
              StartCoroutine(createText("Now it's time for you to take control of your planet", new Vector2(Screen.width/2, Screen.height/3.3f ),12));
              StartCoroutine(changeTimeScale(0.6f, 15,0.01f));
              StartCoroutine(endTutorial(15));
            }
          }
        }
    }
  }

  private float RandForce(){
    dist = (dist > 1) ? dist : 1;
    return (Random.Range(0.5f, 0.6f) / Mathf.Pow(dist, 1.5f));
  }

  /// <summary>
  /// Set by the first lethal collision; it stops the normal-play Update branch, so input no longer
  /// moves the planet or resets the time scale, and it blocks a second death.
  /// </summary>
  private bool dead = false;

  /// <summary>
  /// Only MassObject or MeteorShower collisions kill; the particle burst plays and time slows to
  /// 0.2 before the camera zoom.
  /// </summary>
  private void OnCollisionEnter(Collision hit){
    if(!dead){
      if(hit.gameObject.tag == "MassObject" || hit.gameObject.tag == "MeteorShower"){
          dead = true;
          GetComponent<ParticleSystem>().Play();
          Time.timeScale = 0.2f;
          Time.fixedDeltaTime = 0.003f;
          StartCoroutine(CameraZoom());
      }
    }
  }


 /// <summary>
 /// Real-time wait, so the delay is not stretched by the slow motion set on death.
 /// </summary>
 private IEnumerator WaitSeconds(float delay){
   yield return new WaitForSecondsRealtime(delay);
   EndScene();
 }
 //Save score, coins and restart level.
 internal void EndScene(){
   // The high score is replaced only when missing or strictly lower; last score and coins are
   // always written, under the keys RetryController reads for its labels.
   if(!PlayerPrefs.HasKey("SlingHigh") || PlayerPrefs.GetInt("SlingHigh") < score){
     PlayerPrefs.SetInt("SlingHigh", score);
   }
   PlayerPrefs.SetInt("SlingScore", score);
   PlayerPrefs.SetInt("SlingCoins", coins);
   ControllerScript.gameObject.GetComponent<ChangeTexture>().SetToDefault();
   SceneManager.LoadScene("gameover");
 }

 //Plays the woosh and tracks the object when it enters the player's atmosphere
private void OnTriggerEnter(Collider hit){
    // Precedence makes this (MassObject and not named Comet) or MeteorShower, so comets get no
    // woosh and are not tracked. List.Add does not check for duplicates, so a re-entering object
    // can be listed twice.
    if(hit.tag == "MassObject" && !hit.name.Contains("Comet") || hit.tag == "MeteorShower")
    {
      // The sound object spawns at the planet, and the list entry feeds the distance readout in
      // Update.
      GameObject WooshGO = Instantiate(WooshSound);
      WooshGO.transform.position = transform.position;
      InAtmosphere.Add(hit.gameObject);
      hit.gameObject.GetComponent<ParticleSystem>().Play();
    }
  }

/*********************************************
*Here all the score logic is done, what happens :
* if it hits a massobject that is declared too close to the player and recieves double the score.
* It also spawns a comet at an interval of 20 points.
* **********************************************/
  private void OnTriggerExit(Collider hit){
    // Stops the particles started on entry, using the same filter as OnTriggerEnter; the null
    // check lets objects without a ParticleSystem pass.
    if(hit.gameObject.tag == "MassObject" && !hit.name.Contains("Comet") || hit.tag == "MeteorShower"){
      if(hit.gameObject.GetComponent<ParticleSystem>() != null){
          hit.gameObject.GetComponent<ParticleSystem>().Stop();
      }
    }
    // Scoring depends only on tag and givesScore, not on the name, so a scoring comet counts here
    // even though it was never tracked on entry.
    if((hit.gameObject.tag == "MassObject" && hit.gameObject.GetComponent<GravityAttraction>().givesScore)
      || (hit.gameObject.tag == "MeteorShower" && hit.gameObject.GetComponent<GravityAttraction>().givesScore))
    {
      if(InAtmosphere.Contains(hit.gameObject)){
        InAtmosphere.Remove(hit.gameObject);
      }
      //Special comets and close calls award double score
      if(hit.gameObject.GetComponent<GravityAttraction>().specielComet || hit.gameObject.GetComponent<GravityAttraction>().closeCall){
        // closeCall is cleared so a later exit of the same object is not doubled without a new
        // close call.
        score += 2;
        hit.gameObject.GetComponent<GravityAttraction>().closeCall = false;
        DisplayScoreMessage(2, hit.transform.position);
        Debug.Log((score + 10) + " "+ (score + 10) % 20);
        // A comet is due when the score reaches 10, 30, 50 and so on. Adding 2 can skip that exact
        // value, so 11, 31 and so on also trigger: 9 + 2 = 11 gives (11 + 9) % 20 == 0. The
        // single-point branch needs only the first test.
        if((score + 10) % 20 == 0 || (score+9) % 20 == 0){
          // The first time, the comet comes with a warning timeline; black_hole_tutorial stops
          // input from overriding its slow motion until endBlackHoleTutorial clears it at 13
          // seconds.
          if(!PlayerPrefs.HasKey("IHaveAlreadySeenABlackHole")){
            PlayerPrefs.SetInt("IHaveAlreadySeenABlackHole",1);
            black_hole_tutorial = true;
            ControllerScript.DoComet();
            StartCoroutine(changeTimeScale(0.05f, 3, 0.0005f));
            StartCoroutine(createText("Watch out!", new Vector2(Screen.width/2, Screen.height /(1.3f) ),3));
            StartCoroutine(createText("A black hole is nearby", new Vector2(Screen.width/2, Screen.height/3.3f ),4));
            StartCoroutine(changeTimeScale(0.2f, 5,0.003f));
            StartCoroutine(changeTimeScale(0.05f, 7, 0.0005f));
            StartCoroutine(createText("Try to avoid getting sucked into blackholes", new Vector2(Screen.width/2, Screen.height/(1.3f)),7));
            StartCoroutine(createText("To be honest, we dont now what happens if you do...", new Vector2(Screen.width/2, Screen.height/3.3f),8));
            StartCoroutine(changeTimeScale(0.6f, 13,0.01f));
            StartCoroutine(endBlackHoleTutorial(13));
          }
          else{
            ControllerScript.DoComet();
            ControllerScript.mp ++;
          }
        }
      }
      else{
        score ++;
        DisplayScoreMessage(1, hit.transform.position);
        // Same comet trigger and first-time warning as the double-score branch, with slightly
        // different text timings.
        if((score+10) % 20 == 0){
          if(!PlayerPrefs.HasKey("IHaveAlreadySeenABlackHole")){
            PlayerPrefs.SetInt("IHaveAlreadySeenABlackHole",1);
            black_hole_tutorial = true;
            ControllerScript.DoComet();
            StartCoroutine(changeTimeScale(0.05f, 3, 0.0005f));
            StartCoroutine(createText("Watch out!", new Vector2(Screen.width/2, Screen.height/(1.3f)),3));
            StartCoroutine(createText("A black hole is nearby", new Vector2(Screen.width/2, Screen.height/3.3f),4));
            StartCoroutine(changeTimeScale(0.2f, 6, 0.003f));
            StartCoroutine(changeTimeScale(0.05f, 8, 0.0005f));
            StartCoroutine(createText("Try to avoid getting sucked into black holes", new Vector2(Screen.width/2, Screen.height/(1.3f)),8));
            StartCoroutine(createText("To be honest, we dont now what happens if you do...", new Vector2(Screen.width/2, Screen.height/3.3f),10));
            StartCoroutine(changeTimeScale(0.6f, 13,0.01f));
            StartCoroutine(endBlackHoleTutorial(13));
          }
          else{
            ControllerScript.mp ++;
            ControllerScript.DoComet();
          }
        }
      }

      // The score effect and the SetGiveScore coroutine follow every scoring exit; the coroutine
      // is started on this component, so it stops if this player object is destroyed.
      GameObject ScoreGO = Instantiate(ScorePrefab);
      ScoreGO.transform.position = transform.position;
      StartCoroutine(hit.gameObject.GetComponent<GravityAttraction>().SetGiveScore(1));
    }
  }

  //Creates a display point for the score when a point is added
  private void DisplayScoreMessage(int scoreAddition, Vector3 pos){
    // The popup is placed 7% of the screen width right of and 3% of the height above the object's
    // screen position, e.g. 75.6 and 57.6 pixels on a 1080 by 1920 screen; SetParent with false
    // keeps the prefab's local layout under the canvas.
    Vector2 screenP = Camera.main.WorldToScreenPoint(pos);
     var TextGO = Instantiate(TxtPrefab);
     TextGO.transform.SetParent(canvas.transform, false);
     TextGO.transform.position = new Vector2(screenP.x + Screen.width*0.07f, screenP.y + Screen.height*0.03f);
     TextGO.GetComponent<Text>().text = "+" + scoreAddition;
     // Any addition above 1 uses DoubleScoreColor; single points keep the prefab's colour.
     if(scoreAddition > 1){
       TextGO.GetComponent<Text>().color = DoubleScoreColor;
     }
   }

  //Sets the score text color depending on the comet in the scene
  private void SetScoreTextColor()
  {
    // White only when a comet is present and publicSide is 2, black when none is present; with a
    // comet on another side the colour stays as it was.
    if(ControllerScript.CometInScene){
      if(ControllerScript.GetComponent<CometGeneration>().publicSide == 2)
      {
        scoreTxt.color = Color.white;
      }
    }
    else{
      scoreTxt.color = Color.black;
    }
  }

  //This runs at first launch and makes a small tutorial of the game
  private void interactiveTutorial()
  {
    // The tutorial opens slowed to 0.2, with fixedDeltaTime scaled to match; each later step is
    // timed in real seconds from this call.
    Time.timeScale = 0.2f;
    Time.fixedDeltaTime = 0.003f;
    StartCoroutine(createText("Welcome to the universe!", new Vector2(Screen.width/2, Screen.height/1.4f),0));
    StartCoroutine(createText("This is your planet", new Vector2(Screen.width/2, Screen.height/3.3f),3));
    StartCoroutine(changeTimeScale(0.05f, 6, 0.0005f));
    // manuelGeneration is called at once with a point 40 pixels beyond the right screen edge,
    // while the prompts appear over the next six seconds.
    ControllerScript.manuelGeneration(new Vector2(Screen.width + 40, Screen.height/1.2f));
    StartCoroutine(createText("Move your planet to slingshot the comet", new Vector2(Screen.width/2, Screen.height/1.3f),6));
    // The finger image at 6 seconds also unlocks the drag step, because createImage sets
    // tutorial_move_player.
    StartCoroutine(createImage(finger, new Vector2(Screen.width/2, Screen.height/10), 6));
    StartCoroutine(createObject(playerPlaceholder, new Vector3(0, 0.5f, -1),6));
    // Must match the placeholder's x and y, since Update ends the drag step by distance to this
    // point.
    placeToGo = new Vector2(0,0.5f);
  }

  //Instantiate text with specific pos
  private IEnumerator createText(string text, Vector2 pos, float delay){
    // These helpers wait with WaitForSecondsRealtime, so their delays are unaffected by the time
    // scale changes they schedule, and coroutines started together run in order of delay alone.
    yield return new WaitForSecondsRealtime(delay);
    GameObject txt = Instantiate(TxtTutorialPrefab);
    txt.transform.SetParent(canvas.transform, false);
    txt.transform.position = pos;
    txt.GetComponent<Text>().text = text;
  }

  //Instantiate image with specific pos
  private IEnumerator createImage(GameObject go, Vector2 pos, float delay){
    yield return new WaitForSecondsRealtime(delay);
    go = Instantiate(go);
    go.transform.SetParent(canvas.transform, false);
    go.transform.position = pos;
    // Besides showing the image, this enables the score label and starts the drag step read by
    // Update.
    scoreTxt.enabled = true;
    tutorial_move_player = true;

  }
  //Instantiate object with specific pos
  private IEnumerator createObject(GameObject go, Vector3 pos, float delay){
    yield return new WaitForSecondsRealtime(delay);
    // Unlike the text and image helpers, this copy is not parented to the canvas and is placed in
    // world space.
    go = Instantiate(go);
    go.transform.position = pos;
  }

  //Change the timescale with x delay
  private IEnumerator changeTimeScale(float newTimeScale, float delay, float steps = 0.0005f)
  {
    yield return new WaitForSecondsRealtime(delay);
    Time.timeScale = newTimeScale;
    Time.fixedDeltaTime = steps;
  }

  //End the tutorial with delay
  private IEnumerator endTutorial(float delay)
  {
     yield return new WaitForSecondsRealtime(delay);
     distTxt.enabled = true;
     pauseIcon.SetActive(true);
     ControllerScript.StartGeneration();
     // Clearing tutorial switches Update to the normal branch; on a first launch, generation
     // starts here rather than in Start.
     tutorial = false;
  }

  //Hand the timescale back to touches when the black hole warning ends
  private IEnumerator endBlackHoleTutorial(float delay)
  {
     yield return new WaitForSecondsRealtime(delay);
     // Clearing the flag lets touches and clicks set timescale again.
     black_hole_tutorial = false;
  }

  private IEnumerator CameraZoom(){
    Vector3 moveTo = new Vector3(transform.position.x, transform.position.y, -10);
    float zoomStep = 0.05f;
    // The step is a fiftieth of the xy distance, so MoveTowards brings the camera over the player
    // in 50 frames while the orthographic size shrinks by 0.05 per frame, 2.5 in total; yield null
    // waits one frame whatever the time scale.
    float step = Vector2.Distance(Camera.main.transform.position, moveTo) / 50;
    for (int i = 0; i < 50; i++)
    {
      Camera.main.transform.position = Vector3.MoveTowards(Camera.main.transform.position, moveTo, step);
      Camera.main.orthographicSize -=  zoomStep;
      Debug.Log(Camera.main.orthographicSize);
      yield return null;
    }
    // After the zoom, two real seconds pass before EndScene loads the game-over scene.
    StartCoroutine(WaitSeconds(2f));
  }
}
