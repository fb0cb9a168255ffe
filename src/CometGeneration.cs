using UnityEngine;

/// <summary>
/// Brings a black hole in from one of the screen's four sides and moves it across to the far one,
/// where it is destroyed.
/// </summary>
public class CometGeneration : MonoBehaviour {

  public GameObject blackHolePrefab;
  public float speed = 0.5f;
  //0 left, 1 right, 2 top (under the score text), 3 bottom
  public int publicSide;
  public GameObject instance;
  private Vector2 direction;
  // How far off the screen, in pixels, the black hole starts and ends.
  private const float margin = 100;

  public void MakeBlackHole () {
    publicSide = Random.Range(0, 4);
    float x = Screen.width * Random.Range(0.25f, 0.75f), y = Screen.height * Random.Range(0.25f, 0.75f);
    Vector2 start;
    switch(publicSide){
      case 0: start = new Vector2(-margin, y); direction = new Vector2(1, 0); break;
      case 1: start = new Vector2(Screen.width + margin, y); direction = new Vector2(-1, 0); break;
      case 2: start = new Vector2(x, Screen.height + margin); direction = new Vector2(0, -1); break;
      default: start = new Vector2(x, -margin); direction = new Vector2(0, 1); break;
    }
    instance = Instantiate(blackHolePrefab);
    Vector2 pos = Camera.main.ScreenToWorldPoint(start);
    instance.transform.position = pos;
  }

  // Update is called once per frame
  void Update () {
    if(instance != null){
      instance.transform.Translate(direction * speed * Time.deltaTime);
      Vector3 screenPos = Camera.main.WorldToScreenPoint(instance.transform.position);
      // It started just off its own side, so only the far side is ever passed.
      if(screenPos.x < -margin - 1 || screenPos.x > Screen.width + margin + 1 || screenPos.y < -margin - 1 || screenPos.y > Screen.height + margin + 1){
        Destroy(instance);
      }
    }
  }
}
