// Plain stand-in for the Unity engine: sound, animation and 2D physics components. Nothing is
// drawn or simulated; each prints what a player would see or hear.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip _clip;

		public bool isPlaying { get; private set; }

		// As in Unity, assigning a clip stops what plays.
		public AudioClip clip {
			get { return _clip; }
			set { _clip = value; isPlaying = false; }
		}

		public void Play() {
			isPlaying = true;
			Played(clip, gameObject.name);
		}

		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip) => Played(clip, gameObject.name);

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Played(clip, position.ToString());

		static void Played(AudioClip clip, string where) => Console.WriteLine("Sound " + clip?.name + " at " + where);
	}

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		RigidbodyType2D _bodyType;

		/// <summary>
		/// Gravity, drag and contacts never change this field here, and it never moves the
		/// transform, unlike in Unity.
		/// </summary>
		public Vector2 velocity;

		public RigidbodyType2D bodyType {
			get { return _bodyType; }
			set {
				_bodyType = value;
				Console.WriteLine(gameObject.name + (value == RigidbodyType2D.Dynamic ? " falls (Dynamic)" : " is " + value));
			}
		}

		// The scripts only push with impulses: velocity changes by force / mass, with mass 1.
		public void AddForce(Vector2 force, ForceMode2D mode) {
			// The mode is ignored: Force also adds its whole value, where Unity scales it by the
			// physics step.
			velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class EdgeCollider2D : Collider2D
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
		public Collider2D collider;
		public Transform transform => gameObject.transform;
	}

	public static class Physics2D
	{
		public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) {
			// Passing false does nothing here; in Unity it lets the pair collide again.
			if (ignore) {
				Host.ignored.Add((collider1, collider2));
				Host.ignored.Add((collider2, collider1));
			}
		}
	}
}
