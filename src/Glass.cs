using UnityEngine;

/* This script allows the glass to be broken by the triangle wave when amplified by the amp door,
lets other waves go though, makes sounds when breaking*/
public class Glass : MonoBehaviour {

  public AudioClip audioClip;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

  /// <summary>
  /// An amplified triangular wave shatters the glass. Anything else is set to ignore this glass
  /// from then on.
  /// </summary>
  void OnCollisionEnter2D(Collision2D other){
    //Check if triangle is amplified, and if so destroy glass and play crack
    if(other.transform.tag == "Triangular" && other.gameObject.GetComponent<WaveMovement>().isAmplified){
        GetComponent<AudioSource>().PlayOneShot(audioClip);
        // Destruction waits for the clip length so the crack plays out on the glass's own
        // AudioSource.
        Destroy(gameObject, audioClip.length);
        Destroy(other.gameObject);
    }
    else{
        //Otherwise phase thorough glass
        Physics2D.IgnoreCollision(other.collider, GetComponent<Collider2D>(), true);
    }

  }

}
