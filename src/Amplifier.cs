/*
 * A boulder hitting this object plays its sound, removes the boulder and both amplifierRope
 * objects, and releases it to fall; landing on Ground freezes it.
 */
using UnityEngine;

public class Amplifier : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


	private void OnCollisionEnter2D(Collision2D other) {
		if(other.gameObject.tag == "Boulder"){
			GetComponent<AudioSource>().Play();
			Destroy(other.gameObject);
			Destroy(GameObject.Find("amplifierRope1"));
			Destroy(GameObject.Find("amplifierRope2"));
			// Dynamic lets gravity and collisions move it, which the Ground branch below then
			// stops.
			gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
		}
		if(other.gameObject.tag == "Ground"){
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<EdgeCollider2D>().enabled = false;
			gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
		}
	}

}
