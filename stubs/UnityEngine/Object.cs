// Plain stand-in for the Unity engine: objects, components and behaviours, with only the members
// the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object x, Object y) => x is null || x.destroyed ? y is null || y.destroyed : ReferenceEquals(x, y);
		public static bool operator !=(Object x, Object y) => !(x == y);

		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Copies the GameObject with its components' fields.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
			GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.transform.localScale = original.transform.localScale;
			foreach (Component component in original.components) {
				if (!(component is Transform)) {
					// MemberwiseClone copies fields shallowly, so a field that points at a
					// component of the original still points there, where Unity remaps it to the
					// clone; child objects are not copied either.
					clone.Attach(component.Copy());
				}
			}
			Console.WriteLine("Instantiated " + clone.name + " at " + position);
			return clone;
		}

		// The object goes at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0f) {
			if (obj != null) {
				Host.destroys.Add((obj, Time.time + t));
			}
		}

		public static void DestroyObject(Object obj) => Destroy(obj);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component component) {
			component.gameObject = this;
			components.Add(component);
			Host.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs the routine up to its first yield now, and on from there in later frames.
		public void StartCoroutine(IEnumerator routine) => Host.Step(this, routine);

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Send(this, methodName));

		public void StartCoroutine(string methodName, object value) => StartCoroutine((IEnumerator)Host.Send(this, methodName, value));

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, interval = repeatRate });
		}

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation;
		List<Transform> children = new List<Transform>();

		/// <summary>
		/// This only appends to the parent's list: no parent reference is kept, an old parent keeps
		/// the child, and positions are not linked, unlike in Unity.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);

		public IEnumerator GetEnumerator() => children.GetEnumerator();
	}

	public class Camera : Behaviour
	{
		public static Camera[] allCameras => Host.objects.Select(o => o.GetComponent<Camera>()).Where(c => c != null && c.enabled).ToArray();
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored: unlike in Unity, adding a script with this attribute adds no
		/// required component.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}
	}
}
