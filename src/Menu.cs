using UnityEngine;
using UnityEngine.SceneManagement;


/* This script handles all the level changing and transition, also 
for the quit button */
public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// A negative index quits. Any other index only gets printed, and the same scene loads every
	/// time.
	/// </summary>
	public void NextLevelButton(int index){

    //Quit button
		if (index < 0) {
			print ("Adios!");
			// Application.Quit has no effect in the editor.
			Application.Quit ();
		//Change levels
		} else {
			print (index);
			SceneManager.LoadScene ("THE GAME");
		}
	}
}
