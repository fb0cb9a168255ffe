using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Every body with mass pulls every other one, with a force that grows with both masses and falls
/// with the squared distance. A static body pulls but is not moved.
/// </summary>
public class GravityAttraction : MonoBehaviour {

  public float Mass;
  public bool isStatic;
  public bool scaleWithMass = true;
  public bool givesScore = true;
  public bool closeCall;
  public bool specielComet;
  //Gap to the planet's surface that counts as a close call
  public float closeCallGap = 0.15f;

  private const float G = 1f;
  private static List<GravityAttraction> bodies = new List<GravityAttraction>();
  private GameObject player;

  void Awake () {
    // Bodies of destroyed objects are dropped as new ones come.
    bodies.RemoveAll(b => b == null);
    bodies.Add(this);
  }

  // Use this for initialization
  void Start () {
    player = GameObject.Find("Player");
    // Bigger bodies weigh more: the mass is taken from the drawn size, 10 for a body 1 unit wide.
    if(scaleWithMass){
      Vector3 size = GetComponent<Renderer>().bounds.size;
      Mass = size.x * size.y * 10;
    }
  }

  void FixedUpdate () {
    if(isStatic){
      // A static body does not move, not even at the speed that it had.
      if(GetComponent<Rigidbody>() != null){
        GetComponent<Rigidbody>().velocity = new Vector3(0, 0);
      }
    }
    else{
      foreach (GravityAttraction other in bodies){
        if(other != null && other != this && other.gameObject.activeInHierarchy){
          Vector3 dir = other.transform.position - transform.position;
          // Kept from growing without end when two bodies pass through each other.
          float sqrDist = Mathf.Max(dir.sqrMagnitude, 0.25f);
          GetComponent<Rigidbody>().AddForce(dir.normalized * (G * Mass * other.Mass / sqrDist));
        }
      }
    }
    if(player != null && player != gameObject){
      float gap = Vector3.Distance(transform.position, player.transform.position) - GetComponent<Collider>().bounds.size.x/2 - player.GetComponent<Renderer>().bounds.size.x/2;
      if(gap < closeCallGap){
        closeCall = true;
      }
    }
  }

  //A meteor knocks its mass off the body it hits
  void OnCollisionEnter (Collision hit) {
    if((tag == "MassObject" || tag == "SingleMass") && hit.gameObject.tag == "MeteorShower"){
      Mass -= hit.gameObject.GetComponent<GravityAttraction>().Mass;
      if(Mass <= 0){
        Destroy(gameObject);
      }
    }
  }

  //No score from this body for the given seconds
  public IEnumerator SetGiveScore (float seconds) {
    givesScore = false;
    yield return new WaitForSeconds(seconds);
    givesScore = true;
  }
}
