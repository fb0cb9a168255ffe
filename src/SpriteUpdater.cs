using UnityEngine;


public class SpriteUpdater : MonoBehaviour {

    public Material CometTexture;

	// Use this for initialization
	void Start () {
        // Requires the material's texture to be a Texture2D. The sprite covers the whole texture,
        // with its pivot at the center.
        GetComponent<SpriteRenderer> ().sprite = Sprite.Create ((Texture2D)CometTexture.mainTexture, new Rect (0, 0, CometTexture.mainTexture.width, CometTexture.mainTexture.height), new Vector2 (0.5f, 0.5f));
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
