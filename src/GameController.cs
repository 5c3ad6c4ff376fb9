using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/* This script controls the wave creation and their behaviors, as well as parts of other scripts
that need some input from several scripts. */
public class GameController : MonoBehaviour {

  public GameObject wave0;
  public GameObject wave1;
  public GameObject wave2;
  public Camera camera;
  public AudioClip enviriomentS;

  //Array of sounds corresponding to specific waves, randomizes wave sounds
  public AudioClip[] w0sounds;
  public AudioClip[] w1sounds;
  public AudioClip[] w2sounds;

  //Variables for the wave
  private GameObject outputWave;
  private AudioClip outputSound;

  //Change the background music
  public void ChangeMusic(){
    camera.GetComponent<AudioSource>().clip = enviriomentS;
    camera.GetComponent<AudioSource>().Play();
  }

  //Create a wave
  public void CreateWave(Transform origin, string waveType, bool directionLeft){

    //Randomizer for the wave sounds
    int j;

    //Set outputwave to equal the different types of waves based on input waveType
    switch (waveType){
      case("Sinusoidal"):
        outputWave = wave0;
        j = Random.Range(0, w0sounds.Length);
        outputSound = w0sounds[j];
        break;
      case("Cubic"):
        outputWave = wave1;
        j = Random.Range(0, w1sounds.Length);
        outputSound = w1sounds[j];
        break;
      case("Triangular"):
        outputWave = wave2;
        j = Random.Range(0, w2sounds.Length);
        outputSound = w2sounds[j];
        break;
      // An unknown type leaves outputWave and outputSound as they were from the previous call.
      default:
        print("Incorrect waveType");
        break;
    }

    //Instantiate the wave and set all necessary v
    if (directionLeft == false){
    GameObject clone =  Instantiate(outputWave, origin.position + new Vector3(0.5f, 0, 0), transform.rotation);
    clone.GetComponent<WaveMovement>().directionX = true;
    clone.GetComponent<AudioSource>().PlayOneShot(outputSound);
    }
    else{
    GameObject clone =  Instantiate(outputWave, origin.position - new Vector3(0.5f, 0, 0), transform.rotation);
    clone.GetComponent<WaveMovement>().directionX = false;
    clone.GetComponent<AudioSource>().PlayOneShot(outputSound);
    }
  }

  //Create a collision wave from the cube
  public void CreateCollisionWave(Transform wave1, Transform wave2, string waveType, bool directionRight){
    //Instantiate wave
    GameObject clone =  Instantiate(outputWave, (wave1.position + wave2.position)/2, transform.rotation);

    clone.GetComponent<WaveMovement>().directionX = true;
    clone.GetComponent<AudioSource>().PlayOneShot(outputSound);

    // With its collider off, the merged wave cannot start further collisions.
    clone.GetComponent<Collider2D>().enabled = false;

    //Calculate scale from source waves
    clone.transform.localScale = new Vector3(wave1.localScale.x + wave2.localScale.x, wave1.localScale.y + wave2.localScale.y, wave1.localScale.z + wave2.localScale.z);

    //Start the destroy coroutine
    StartCoroutine(DestroyInSeconds(0.5f, clone));
  }
  //Destroy the wave after a small time
  IEnumerator DestroyInSeconds(float duration, GameObject gameObject){
    yield return new WaitForSeconds(duration);
    DestroyObject(gameObject);
  }

}
