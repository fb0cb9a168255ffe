/*
 * Spawns one coin at start, placed where this object's position points when read as screen pixels
 * or, with Viewport set, as 0 to 1 viewport coordinates; z is forced to 0.
 */
using UnityEngine;

public class SpinningCoin : MonoBehaviour {
    public GameObject coin;
    public bool Viewport;
    // Use this for initialization
    void Start () {
        GameObject LocalCoin = Instantiate (coin);

        if (!Viewport) {
            Vector3 pos = Camera.main.ScreenToWorldPoint (this.transform.position);
            LocalCoin.transform.position = new Vector3 (pos.x, pos.y, 0);
        }else {
            Vector3 pos = Camera.main.ViewportToWorldPoint (this.transform.position);
            LocalCoin.transform.position = new Vector3 (pos.x, pos.y, 0);
        }
        
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
