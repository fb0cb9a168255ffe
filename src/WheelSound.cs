using UnityEngine;

public class WheelSound : MonoBehaviour {

    public GameObject soundPrefab;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Every 2D contact spawns a new sound object, and this script never removes them.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        Instantiate(soundPrefab);
    }
}
