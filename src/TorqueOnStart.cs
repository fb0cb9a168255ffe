using UnityEngine;

public class TorqueOnStart : MonoBehaviour {

	public float torque = 10f;

	// Use this for initialization
	void Start () {
		// Applies one spin around the z axis at start; afterwards only physics changes the
		// rotation.
		GetComponent<Rigidbody> ().AddTorque (Vector3.forward * torque);

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
