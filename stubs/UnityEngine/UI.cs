// Plain stand-in for the Unity engine: the UI image and scene loading, with only the members the
// scripts call.
using System;
using System.Collections;

namespace UnityEngine
{
	public class CanvasRenderer
	{
		float alpha = 1f;

		public void SetAlpha(float alpha) => this.alpha = alpha;

		public float GetAlpha() => alpha;
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => StartCoroutine(Fade(alpha, duration));

		// Moves the alpha to its target over duration seconds of frames.
		IEnumerator Fade(float alpha, float duration) {
			float start = canvasRenderer.GetAlpha();
			for (float elapsed = 0f; elapsed < duration; ) {
				yield return null;
				elapsed += Time.deltaTime;
				canvasRenderer.SetAlpha(start + (alpha - start) * Math.Min(elapsed / duration, 1f));
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static Scene active;

		public static Scene GetActiveScene() => active;

		// The host builds the scene once it is the active one.
		public static void LoadScene(string sceneName) {
			Console.WriteLine("Loading scene " + sceneName);
			active = new Scene { name = sceneName };
		}
	}
}
