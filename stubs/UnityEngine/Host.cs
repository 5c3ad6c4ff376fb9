// Plain stand-in for the Unity engine: the host's side, which Unity runs inside the engine. The
// example and the tests call it to run frames, hold keys and report contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Set by Application.Quit.
		public static bool hasQuit;

		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> heldBefore = new HashSet<string>();
		internal static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		internal static List<Timer> timers = new List<Timer>();
		internal static List<(Object obj, float due)> destroys = new List<(Object, float)>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static int frame;
		// Unity's default fixed timestep, and the physics steps taken since the start.
		const float fixedDeltaTime = 0.02f;
		static int fixedSteps;

		// A coroutine waiting to go on, or a method called by InvokeRepeating.
		internal class Timer
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public string method;
			public float due, interval;
			public int frame;
		}

		// The keys held during the coming frames.
		public static void Hold(params string[] keys) => held = new HashSet<string>(keys);

		// Takes a prefab out of the scene: Instantiate copies it.
		public static GameObject Prefab(GameObject original) {
			objects.Remove(original);
			return original;
		}

		// Removes every object, as loading another scene does.
		public static void Clear() {
			foreach (GameObject o in objects.ToArray()) {
				Remove(o);
			}
			timers.Clear();
			destroys.Clear();
			ignored.Clear();
			started.Clear();
			held.Clear();
			heldBefore.Clear();
			hasQuit = false;
		}

		public static void RunFrame(float deltaTime) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (started.Add(behaviour) && Send(behaviour, "Start") is IEnumerator routine) {
					behaviour.StartCoroutine(routine);
				}
			}
			MonoBehaviour[] running = Behaviours();
			// FixedUpdate runs once for each physics step the frame completes: none in a frame
			// shorter than the step, several in a longer one.
			Time.deltaTime = fixedDeltaTime;
			for (; Due((fixedSteps + 1) * fixedDeltaTime); fixedSteps++) {
				foreach (MonoBehaviour behaviour in running) {
					Send(behaviour, "FixedUpdate");
				}
			}
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour behaviour in running) {
				Send(behaviour, "Update");
			}
			foreach (Timer timer in timers.ToArray()) {
				if (timer.owner == null) {
					timers.Remove(timer);
				} else if (timer.frame < frame && Due(timer.due)) {
					if (timer.routine != null) {
						timers.Remove(timer);
						Step(timer.owner, timer.routine);
					} else {
						timer.due += timer.interval;
						Send(timer.owner, timer.method);
					}
				}
			}
			foreach (MonoBehaviour behaviour in running) {
				Send(behaviour, "LateUpdate");
			}
			foreach (var destroy in destroys.ToArray()) {
				if (Due(destroy.due)) {
					destroys.Remove(destroy);
					if (destroy.obj != null) {
						Remove(destroy.obj);
						Console.WriteLine("Destroyed " + destroy.obj.name);
					}
				}
			}
			heldBefore = new HashSet<string>(held);
			foreach (Camera camera in Camera.allCameras) {
				foreach (Component component in camera.gameObject.components.ToArray()) {
					Send(component, "OnPreRender");
				}
			}
		}

		// Float time drifts a little over many frames.
		static bool Due(float due) => Time.time >= due - 0.0001f;

		// OnCollisionEnter2D reaches each side's components, describing the other side.
		public static void Contact(GameObject a, GameObject b) {
			Collider2D colliderA = Collider(a), colliderB = Collider(b);
			if (colliderA == null || colliderB == null || ignored.Contains((colliderA, colliderB))) {
				return;
			}
			Collide(a, b, colliderB);
			Collide(b, a, colliderA);
		}

		static Collider2D Collider(GameObject o) => o == null ? null : o.components.OfType<Collider2D>().FirstOrDefault(c => c.enabled);

		static void Collide(GameObject self, GameObject other, Collider2D collider) {
			Collision2D collision = new Collision2D { gameObject = other, collider = collider };
			foreach (MonoBehaviour behaviour in self.components.OfType<MonoBehaviour>().ToArray()) {
				Send(behaviour, "OnCollisionEnter2D", collision);
			}
		}

		static MonoBehaviour[] Behaviours() => objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToArray();

		static void Remove(Object obj) {
			obj.destroyed = true;
			if (obj is GameObject o) {
				objects.Remove(o);
				o.components.ForEach(c => c.destroyed = true);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
		}

		// Runs a coroutine to its next yield: WaitForSeconds resumes once that time has passed,
		// anything else in the next frame.
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
				timers.Add(new Timer { owner = owner, routine = routine, due = Time.time + wait, frame = frame });
			}
		}

		// Messages are found by name, private ones included, as Unity does.
		internal static object Send(object target, string message, params object[] args) {
			Type[] types = Array.ConvertAll(args, a => a.GetType());
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, types, null);
			return method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
