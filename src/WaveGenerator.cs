using UnityEngine;

//Spawns waves for the demo
public class WaveGenerator : MonoBehaviour {
	GameController gameController;
	//Public variables for setting in editor
	public bool directionX = true;
	/// <summary>
	/// Must be "Sinusoidal", "Cubic" or "Triangular".
	/// </summary>
	public string type;
	// Use this for initialization
	void Start () {
    gameController = (GameController)GameObject.Find("GameController").GetComponent(typeof(GameController));
		//Start wave generating coroutine every 3 seconds
		InvokeRepeating("GenerateWave",2.0f,3.0f);
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Invoked by name through InvokeRepeating: first after 2 s, then every 3 s.
	/// </summary>
	void GenerateWave() {
    gameController.CreateWave(transform, type, directionX);
  }
}
