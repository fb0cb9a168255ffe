using UnityEngine;
using System.Collections;

/// <summary>
/// Makes the comets: one at a given screen point for the tutorial, then mp at a time at a steady
/// interval from just off the screen's edges. Black holes are left to CometGeneration.
/// </summary>
public class GameController : MonoBehaviour {

  public GameObject cometPrefab, specialCometPrefab;
  public int mp = 1;
  public float interval = 2f;
  public float speed = 1.5f;
  private CometGeneration CometScript;

  public bool CometInScene {
    get { return CometScript.instance != null; }
  }

  // Set up in Awake, since PlayerController's Start already calls in here.
  void Awake () {
    CometScript = GetComponent<CometGeneration>();
  }

  public void manuelGeneration (Vector2 screenPoint) {
    MakeComet(cometPrefab, screenPoint);
  }

  public void StartGeneration () {
    StartCoroutine(Generate());
  }

  public void DoComet () {
    CometScript.MakeBlackHole();
  }

  private IEnumerator Generate () {
    while(true){
      for (int i = 0; i < mp; i++){
        // About one comet in five is a special one.
        MakeComet(Random.Range(0, 5) == 0 ? specialCometPrefab : cometPrefab, EdgePoint());
      }
      yield return new WaitForSeconds(interval);
    }
  }

  //A random screen point 40 pixels off one of the four edges
  private Vector2 EdgePoint () {
    float x = Random.Range(0, Screen.width), y = Random.Range(0, Screen.height);
    switch(Random.Range(0, 4)){
      case 0: return new Vector2(-40, y);
      case 1: return new Vector2(Screen.width + 40, y);
      case 2: return new Vector2(x, Screen.height + 40);
      default: return new Vector2(x, -40);
    }
  }

  //The comet moves straight in from the edge that it is made beyond
  private void MakeComet (GameObject prefab, Vector2 screenPoint) {
    GameObject comet = Instantiate(prefab);
    Vector2 pos = Camera.main.ScreenToWorldPoint(screenPoint);
    comet.transform.position = pos;
    Vector2 dir = screenPoint.x < 0 ? new Vector2(1, 0) : screenPoint.x > Screen.width ? new Vector2(-1, 0) : screenPoint.y > Screen.height ? new Vector2(0, -1) : new Vector2(0, 1);
    comet.GetComponent<Rigidbody>().velocity = dir * speed;
  }
}
