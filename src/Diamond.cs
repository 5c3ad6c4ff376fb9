using UnityEngine;

/* This script controls the diamonds fall animations and those interactions with players
creations, as well as plays the shatter sound.*/
public class Diamond : MonoBehaviour {

  private Animator m_Anim;
  private AudioSource audioComponent;

  //Animation
  void Awake() {
    m_Anim = GetComponent<Animator>();
    audioComponent = GetComponent<AudioSource>();
  }

  // Use this for initialization
  void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// A diamond stays put until a sinusoidal wave hits it. The wave is consumed.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other){
        //If a player wave hits it, reactivate gravity
        if(other.transform.tag == "Sinusoidal"){
          gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
          //Destroy player wave
          Destroy(other.gameObject);
        }

        //Play sounds and animations
        if(other.transform.tag == "Ground"){
          // The crash animation and sound fire on every ground contact, not just the first.
          m_Anim.SetBool("crash", true);
          audioComponent.Play();
        }
    }
}
