using UnityEngine;

/* This script is attached to every wave, moves it in its direction, marks it once it passes
through the amplifier, and merges cube waves with the waves they meet.*/
public class WaveMovement : MonoBehaviour {

  //Set by GameController when the wave is created
  public bool directionX;
  public bool isAmplified;

  private float speed = 5.0f;
  private GameController gameController;

  void Start() {
    gameController = (GameController)GameObject.Find("GameController").GetComponent(typeof(GameController));
  }

	// Update is called once per frame
	void Update () {
    //Move right when directionX is set, else left
    float direction = directionX ? 1 : -1;
    transform.position = transform.position + new Vector3(direction * speed * Time.deltaTime, 0, 0);
	}

  private void OnCollisionEnter2D(Collision2D other){
    //Passing through the amplifier amplifies the wave
    if(other.gameObject.GetComponent<Amplifier>() != null){
      isAmplified = true;
    }

    //A cube wave merges with the wave it meets
    if(transform.tag == "Cubic" && other.gameObject.GetComponent<WaveMovement>() != null){
      gameController.CreateCollisionWave(transform, other.transform, transform.tag, directionX);
    }
  }
}
