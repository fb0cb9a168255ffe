/*
 * Moves the object up one world unit per frame for amount frames, then jumps back down by amount
 * in one frame and starts over; with amount 100, the cycle is 101 frames.
 */
using UnityEngine;

public class rotate_back_and_forth : MonoBehaviour {

    private int currentAmount;
    private bool switchDir;
    public float RotationSpeed = 5f;
    public int amount = 100;
    public Vector3 direction = Vector3.forward;

    // Use this for initialization
    void Start () {
        
    }

	// Update is called once per frame
	void Update () {
		if(switchDir == false){
            // Assigning a Vector2 sets z to 0.
            transform.position = new Vector2(transform.position.x, (transform.position.y)+1);
            currentAmount++;
            if (currentAmount >= amount) {
                switchDir = true;
            }
        } else {
            transform.position = new Vector2(transform.position.x, (transform.position.y) - amount);
            currentAmount = 0;
            if (currentAmount <= 0) {
                switchDir = false;
            }
        }

    }
}
