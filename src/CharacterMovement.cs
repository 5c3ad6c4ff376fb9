using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* This script is attached to the player, and controls the player's actions,
and runs the textures, sounds, and forces associated with player movement.*/
public class CharacterMovement : MonoBehaviour {

    //Public vaiables to be set in the editor
	public float speed;
	public float jump;
	public float fall;
  public AudioClip[] walkS;
  public AudioClip[] jumpS;
  public AudioClip[] groundS;
  public AudioClip[] barkS;

  //Variables not to be changed in the editor
  private bool walking;
  private AudioClip outputSound;
  private AudioSource audioComponent;
  private float fireSpellStart;
  private float fireSpellCooldown = 2.0f;
  private bool isInAir;
  private bool createWave;
  private string waveType;
  private bool lookingLeft;
  private GameController gameController;

  //Animation variables
  private Animator m_Anim;

	void Awake() {
    m_Anim = GetComponent<Animator>();
		audioComponent = GetComponent<AudioSource>();
	}

  void Start() {
    gameController = (GameController)GameObject.Find("GameController").GetComponent(typeof(GameController));
  }

  /// <summary>
  /// Waits 0.3 s so the sound and the wave line up with the bark animation. barkS must not be
  /// empty, or indexing throws.
  /// </summary>
  IEnumerator Bark(string type) {
    yield return new WaitForSeconds(0.3f);
    int i = Random.Range(0, barkS.Length);
		outputSound = barkS[i];
    print(outputSound);
		audioComponent.PlayOneShot(outputSound);
    CreateWave(type);
    m_Anim.SetBool("Bark", false);
  }

  /// <summary>
  /// The impulse is applied after the same 0.3 s wind-up as the animation.
  /// </summary>
  IEnumerator Jump() {
    yield return new WaitForSeconds(0.3f);
		GetComponent<Rigidbody2D>().AddForce(new Vector2(0, jump), ForceMode2D.Impulse);
    m_Anim.SetBool("JumpL", false);
  }

  //Called from animation
  public void Step(int i) {
    // Called by animation events. walkS must not be empty.
    int j = Random.Range(0, walkS.Length);
    AudioSource.PlayClipAtPoint(walkS[j], transform.position);
  }

	/// <summary>
	/// Update is called once per frame, so GetKeyDown sees every press, which a frame without a
	/// physics step would miss in FixedUpdate. Time.deltaTime is the frame's length. For example,
	/// speed 5 over a 0.1 s frame moves 0.5 units.
	/// </summary>
	void Update () {

          //The speed that the character moves, calculated based on system speed
          float calculatedSpeed = speed * Time.deltaTime;

          m_Anim.SetBool("WalkL", false);

        //Move left
		if (Input.GetKey("a") || Input.GetKey("joystick button 4")) {

            //Run animation
            walking = true;
            // The sign of x scale flips the sprite: positive faces left, negative faces right.
            transform.localScale = new Vector3(0.33f, 0.33f, 0.33f);
            lookingLeft = true;
            m_Anim.SetBool("WalkL", true);

            //Move in a direction
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x - 1, transform.position.y, transform.position.z), calculatedSpeed);

                }
        //Move right
		if (Input.GetKey("d") || Input.GetKey("joystick button 5")) {

            //Run animation
            walking = true;
            m_Anim.SetBool("WalkL", true);
            transform.localScale = new Vector3(-0.33f, 0.33f, 0.33f);
            lookingLeft = false;

            //Move in a direction
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + 1, transform.position.y, transform.position.z), calculatedSpeed);

        }

        //Jump
        if (Input.GetKeyDown("w") || Input.GetKey("joystick button 0")) {
            //Check if grounded, as not to be able to double jump
            if(isInAir == false){

                //Play sounds
                int j = Random.Range(0, jumpS.Length);
                outputSound = jumpS[j];
                audioComponent.PlayOneShot(outputSound);
                // Set before the delayed impulse, so holding the button cannot queue a second
                // jump.
                isInAir = true;

                //Run animation
                m_Anim.SetBool("isGround", false);
                StartCoroutine("Jump");
                m_Anim.SetBool("JumpL", true);

            }       
        }

        //Fall quickly (enhance player gravity)
        if (Input.GetKeyDown("s")) {
            if(isInAir == true){
                // Same magnitude as the jump impulse, only downward, and only while airborne.
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -jump), ForceMode2D.Impulse);
            }
        }

        //Spell 1
        if (Input.GetKeyDown("h") || Input.GetKeyDown("joystick button 1")) {
            //Check if grounded, and if it is cast-able (no spam)
            if(isInAir == false && Time.time > fireSpellStart + fireSpellCooldown){
                // All three barks share one timestamp and a 2 s cooldown, so casting any wave
                // blocks the others too.
                fireSpellStart = Time.time;
                //Run animation
                m_Anim.SetBool("Bark", true);
                //Run spell after animation time
                StartCoroutine("Bark", "Sinusoidal");
            }
        }

        //Spell 2
        if (Input.GetKeyDown("j") || Input.GetKeyDown("joystick button 2")) {
            //Check if grounded, and if it is cast-able (no spam)
            if(isInAir == false && Time.time > fireSpellStart + fireSpellCooldown){
                fireSpellStart = Time.time;
                //Run animation
                m_Anim.SetBool("Bark", true);
                //Run spell after animation time
                StartCoroutine("Bark", "Cubic");
            }
        }

        //Spell 3
        if (Input.GetKeyDown("k") || Input.GetKeyDown("joystick button 3")) {
            //Check if grounded, and if it is castable (no spam)
            if(isInAir == false && Time.time > fireSpellStart + fireSpellCooldown){
                fireSpellStart = Time.time;
                //Run animation
                m_Anim.SetBool("Bark", true);
                //Run spell after animation time
                StartCoroutine("Bark", "Triangular");
            }
        }
	}



    //Create a wave via input
    private void CreateWave(string type){
      //Create wave
      gameController.CreateWave(transform, type, lookingLeft);
    }

    private void OnCollisionEnter2D(Collision2D collision){
        //Grounded
        if (collision.gameObject.tag == "Ground") {

            //Play sounds and run animations
          int j = Random.Range(0, groundS.Length);
          outputSound = groundS[j];
          audioComponent.PlayOneShot(outputSound);

          m_Anim.SetBool("isGround", true);

        //Reset jump
        isInAir = false;
                }

        //Hit music trigger to start music
        if(collision.gameObject.name == "MUSIC"){
          gameController.ChangeMusic();
        }

        //Reset jump if you land on a player created wave
        if (collision.gameObject.tag == "Sinusoidal") {

            //Play sounds and run animations
          int j = Random.Range(0, groundS.Length);
          outputSound = groundS[j];
          audioComponent.PlayOneShot(outputSound);

          m_Anim.SetBool("isGround", true);

        //Reset jump
        isInAir = false;
        }

        //Pass through player created cube
        if(collision.transform.tag == "Cubic"){
            // After the first contact with a cube wave, the player passes through that collider.
            Physics2D.IgnoreCollision(collision.collider, GetComponent<Collider2D>());
        }
        //Quit if you touch the diamond
        if(collision.transform.tag == "Diamond"){
          Application.Quit();
        }
    }
}
