using UnityEngine;

/* This script runs the pulley mechanics and sound when active*/
public class Pulley : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame

    //Map audio loop to the system speed of the rig
	void Update () {
		// The threshold keeps the loop silent while the rig is only jittering.
		if(Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) > 0.01f){
			// Play restarts the clip, so it is only started when not already playing.
			if(!GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Play();
			}
		}
		else{
			GetComponent<AudioSource>().Stop();
		}
	}
}
