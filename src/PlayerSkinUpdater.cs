using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSkinUpdater : MonoBehaviour {
  public Sprite[] sprites;
  // Use this for initialization

  void Start () {
    // The saved skin index has to be within the sprites array. Without a saved value, the first
    // sprite is used.
    if(PlayerPrefs.HasKey("prePlan")){
      GetComponent<SpriteRenderer>().sprite = sprites[PlayerPrefs.GetInt("prePlan")];
    }
    else{
      GetComponent<SpriteRenderer>().sprite = sprites[0];
    }

  }

  // Update is called once per frame
  void Update () {

  }
}
