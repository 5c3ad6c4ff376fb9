/*
 * Hides the splash image, fades it in over 1.5 s, fades it out over 2.5 s three seconds later,
 * then loads loadLevel after three more seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//Handles the level transtion
public class SplashScreen : MonoBehaviour {

	public Image splashImage;
	public string loadLevel;

	IEnumerator Start(){
		splashImage.canvasRenderer.SetAlpha(0.0f);

		FadeIn();

		yield return new WaitForSeconds(3f);

		FadeOut();

		yield return new WaitForSeconds(3f);

		SceneManager.LoadScene(loadLevel);
	}

  void FadeIn(){
		splashImage.CrossFadeAlpha(1.0f, 1.5f, false);
	}

  void FadeOut(){
		splashImage.CrossFadeAlpha(0.0f, 2.5f, false);
	}
}
