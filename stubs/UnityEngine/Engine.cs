// Stand-in for the Unity engine, which can't be had here: scene objects, their scripts and the
// frame loop, with only the members that the game's scripts call and those a host needs to build a
// scene and drive its frames (Engine.Frame, Engine.Send).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// Copies a GameObject and its components with their field values, unparented, at the given place.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = (GameObject)(Object)original;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.SetActive (source.activeSelf);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (var part in source.components.Skip (1)) {
				var clone = (Component)part.MemberwiseClone ();
				clone.gameObject = copy;
				if (clone is MonoBehaviour script)
					script.started = false;
				copy.components.Add (clone);
			}
			return (T)(Object)copy;
		}

		// Takes effect at the end of the frame, for the object and its children.
		public static void Destroy (Object obj)
		{
			Engine.doomed.Add ((GameObject)obj);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public Coroutine StartCoroutine (IEnumerator routine) => Engine.Run (this, routine);
		public void StopAllCoroutines () => Engine.Stop (this);
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Transform transform => (Transform)components [0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		internal bool gone => destroyed || (transform.parent != null && transform.parent.gameObject.gone);
		public void SetActive (bool value) => active = value;

		// A Transform added to a new object (a RectTransform, say) takes the place of its plain one.
		public T AddComponent<T> () where T : Component, new ()
		{
			var part = new T { gameObject = this };
			if (part is Transform && components.Count > 0)
				components [0] = part;
			else
				components.Add (part);
			return part;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public static GameObject FindWithTag (string tag) => FindGameObjectsWithTag (tag).FirstOrDefault ();
		public static GameObject[] FindGameObjectsWithTag (string tag) =>
			Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray ();
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Resumes its routine once a frame: null waits a frame, WaitForSeconds game time, a Coroutine or
	// IEnumerator its end. It stops with its owner's object.
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		object wait;
		float wakeAt;
		int lastFrame = -1;

		internal void Step ()
		{
			if (done || lastFrame == Engine.frameCount)
				return;
			if (owner != null && !owner.gameObject.activeInHierarchy) {
				done = true;
				return;
			}
			if ((wait is WaitForSeconds && Time.time + 1e-4f < wakeAt) || (wait is Coroutine other && !other.done))
				return;
			lastFrame = Engine.frameCount;
			if (!routine.MoveNext ()) {
				done = true;
				return;
			}
			wait = routine.Current is IEnumerator inner ? Engine.Run (owner, inner) : routine.Current;
			if (wait is WaitForSeconds seconds)
				wakeAt = Time.time + seconds.seconds;
		}
	}

	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		static readonly List<Coroutine> routines = new List<Coroutine> ();
		static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)> ();
		internal static int frameCount;

		public static void Reset ()
		{
			objects.Clear ();
			doomed.Clear ();
			routines.Clear ();
			contacts.Clear ();
			Time.time = 0f;
			Input.tapped = false;
		}

		// Runs the first part of the routine at once, the rest over the frames to come.
		internal static Coroutine Run (MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, routine = routine };
			routines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		internal static void Stop (MonoBehaviour owner) => routines.FindAll (r => r.owner == owner).ForEach (r => r.done = true);

		public static void Frame ()
		{
			frameCount++;
			Time.time += Time.deltaTime;
			foreach (var script in Scripts ().Where (s => !s.started)) {
				script.started = true;
				Send (script, "Start");
			}
			foreach (var body in Live<Rigidbody> ())
				body.Step ();
			Touch ();
			foreach (var script in Scripts ().Where (s => s.started))
				Send (script, "Update");
			foreach (var routine in routines.ToArray ())
				routine.Step ();
			routines.RemoveAll (r => r.done);
			doomed.ForEach (o => o.destroyed = true);
			doomed.Clear ();
			objects.RemoveAll (o => o.gone);
			Input.tapped = false;
		}

		// Sends a message, by name, to every script of the objects active in the hierarchy.
		public static void Send (string message, params object[] args)
		{
			foreach (var script in Scripts ())
				Send (script, message, args);
		}

		static void Send (MonoBehaviour script, string message, params object[] args)
		{
			if (script.gameObject.activeInHierarchy)
				script.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static MonoBehaviour[] Scripts () => Live<MonoBehaviour> ();
		static T[] Live<T> () => objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();

		// Two colliders that come to overlap send OnTriggerEnter to each other's scripts, once a contact.
		static void Touch ()
		{
			var live = Live<SphereCollider> ();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++) {
					var (a, b) = (live [i], live [j]);
					if ((a.transform.position - b.transform.position).magnitude > a.radius + b.radius)
						contacts.Remove ((a, b));
					else if (contacts.Add ((a, b))) {
						foreach (var script in a.gameObject.components.OfType<MonoBehaviour> ())
							Send (script, "OnTriggerEnter", b);
						foreach (var script in b.gameObject.components.OfType<MonoBehaviour> ())
							Send (script, "OnTriggerEnter", a);
					}
				}
		}
	}
}
