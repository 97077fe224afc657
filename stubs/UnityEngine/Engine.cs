// A plain stand-in for the Unity engine, not the engine: it holds only the members that the game's
// scripts, the example and the tests call. It runs frames of 0.02 s (Awake, Start, FixedUpdate, a
// non-kinematic Rigidbody moved by its velocity, Update, coroutines, LateUpdate, then the delayed
// destroys) and holds the keys that the host presses. It renders nothing, plays no sound and has
// no physics beyond that move: collisions and triggers are sent by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double wake;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(Object obj, double at)> doomed = new List<(Object, double)> ();
		static double now;

		/// <summary>The keys that the host holds down.</summary>
		public static readonly HashSet<string> Keys = new HashSet<string> ();
		/// <summary>The levels that Application.LoadLevel builds, by name.</summary>
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action> ();
		/// <summary>Every object in the scene, active or not, in the order they were made.</summary>
		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void Frame ()
		{
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			var behaviours = objects.SelectMany (o => o.GetComponents<MonoBehaviour> ()).ToList ();
			foreach (var b in behaviours.Where (b => !b.awoken && b.gameObject.activeInHierarchy)) {
				b.awoken = true;
				Send (b, "Awake");
			}
			foreach (var b in behaviours.Where (b => !b.started && Runs (b))) {
				b.started = true;
				Send (b, "Start");
			}
			Send (behaviours, "FixedUpdate");
			foreach (var body in objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Rigidbody> ()))
				if (body && !body.isKinematic)
					body.transform.position += body.velocity * Time.deltaTime;
			Send (behaviours, "Update");
			foreach (var r in routines.ToArray ())
				if (routines.Contains (r) && Due (r.wake))
					Step (r);
			Send (behaviours, "LateUpdate");
			foreach (var d in doomed.Where (d => Due (d.at)).ToArray ()) {
				doomed.Remove (d);
				DestroyNow (d.obj);
			}
		}

		// Game time sums float frames, so a wait of whole frames may fall a hair short.
		static bool Due (double at) { return now + 1e-4 >= at; }

		static bool Runs (MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

		static void Send (List<MonoBehaviour> behaviours, string message)
		{
			foreach (var b in behaviours)
				if (b.started && Runs (b))
					Send (b, message);
		}

		// As in Unity, an error in one script is logged and the frame goes on.
		static void Send (MonoBehaviour b, string message)
		{
			try {
				b.Call (message);
			} catch (Exception e) {
				Console.Error.WriteLine (b.GetType ().Name + "." + message + ": " + e);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, string name, IEnumerator body)
		{
			var r = new Routine { owner = owner, name = name, body = body };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (!r.owner || !r.body.MoveNext ())
				routines.Remove (r);
			else
				r.wake = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
		}

		internal static void Destroy (Object obj, float t)
		{
			if (obj)
				doomed.Add ((obj, now + t));
		}

		static void DestroyNow (Object obj)
		{
			if (obj is GameObject g) {
				foreach (var child in g.transform.children.ToArray ())
					DestroyNow (child.gameObject);
				g.components.ForEach (c => c.destroyed = true);
				g.transform.parent = null;
				objects.Remove (g);
			}
			if (obj != null)
				obj.destroyed = true;
		}

		internal static void LoadLevel (string name)
		{
			foreach (var o in objects.ToArray ())
				if (o.transform.parent == null && !o.kept)
					DestroyNow (o);
			Levels [name] ();
		}

		/// <summary>Destroys every object, kept ones too, with their coroutines and held keys: a new start.</summary>
		public static void Clear ()
		{
			objects.ToList ().ForEach (DestroyNow);
			routines.Clear ();
			doomed.Clear ();
			Keys.Clear ();
			Time.timeScale = 1f;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float timeScale = 1f;
	}

	public static class Input
	{
		public static bool GetKey (string name) { return Engine.Keys.Contains (name); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) { return ints.TryGetValue (key, out int v) ? v : 0; }
		public static void SetInt (string key, int value) { ints [key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application
	{
		/// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the level registered under that name.</summary>
		public static void LoadLevel (string name) { Engine.LoadLevel (name); }
	}

	public static class Resources
	{
		/// <summary>The art is missing: a blank placeholder GameObject of that name, outside the scene.</summary>
		public static Object Load (string path) { return new GameObject (path, false); }
	}
}
