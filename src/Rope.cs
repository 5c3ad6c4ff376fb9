using UnityEngine;

/* This script warps players to the other end of the rope when the rope makes contact with created waves */
public class Rope : MonoBehaviour {

/// <summary>
/// Set to the direct child tagged RopeOut. If several match, the last one wins. If none match, it
/// stays null.
/// </summary>
private GameObject WarpExit;

	// Use this for initialization
	void Start () {
    //Find child
    foreach(Transform child in transform){
      if(child.tag == "RopeOut"){
        WarpExit = child.gameObject;
      }
    }
  }
	// Update is called once per frame
	void Update () {

	}

	//Set the position of the wave to the input collision's position
	private void OnCollisionEnter2D(Collision2D other) {
		// Only objects with the three wave tags are moved to the exit.
		if(other.transform.tag == "Sinusoidal" || other.transform.tag == "Cubic" || other.transform.tag == "Triangular"){
      other.gameObject.transform.position = WarpExit.transform.position;
		}
  }

}
