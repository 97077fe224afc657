// A plain stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed Object equals null and converts to false, as in Unity.
		public static bool operator == (Object a, Object b)
		{
			bool noA = ReferenceEquals (a, null) || a.destroyed, noB = ReferenceEquals (b, null) || b.destroyed;
			return noA || noB ? noA == noB : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object other && this == other; }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>A copy of a GameObject's name and tag, placed there; components are not copied.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, children are not copied either, and the name lacks the (Clone) suffix
			// that Unity adds.
			var copy = new GameObject (original.name) { tag = ((GameObject)original).tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0f) { Engine.Destroy (obj, t); }
		/// <summary>
		/// Only a GameObject works here; Unity also takes a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		bool active = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component> ();

		public Transform transform { get; }

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			if (inScene)
				Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// As in Unity, deactivating an object stops the coroutines of the behaviours it hides.
		public void SetActive (bool value)
		{
			// No OnEnable or OnDisable is called here, where Unity would call them.
			active = value;
			Engine.routines.RemoveAll (r => r.owner && !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			// Awake waits for the next Engine.Frame here; Unity calls it during AddComponent on an
			// active object.
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> () where T : Component { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		/// <summary>This object's components first, then its active children's in order.</summary>
		public T[] GetComponentsInChildren<T> () where T : Component
		{
			if (!activeInHierarchy)
				return new T[0];
			return components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();
		}

		/// <summary>
		/// Matches the exact name only; Unity's Find also takes a slash-separated path.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		/// <summary>
		/// An undefined tag gives null here, where Unity throws.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy); }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var b in GetComponents<MonoBehaviour> ())
				received |= b.Call (methodName, value);
			// Throws where Unity only logs an error, which lets Commands report a click that has
			// no receiver.
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new MissingMethodException ("SendMessage " + methodName + " has no receiver on " + name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate (Vector3 translation) { position += rotation * translation; }
		public void Rotate (float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler (xAngle, yAngle, zAngle); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt (Transform target)
		{
			if (target.position != position)
				rotation = Quaternion.LookRotation (target.position - position, Vector3.up);
		}

		public Vector3 InverseTransformPoint (Vector3 point) { return Quaternion.Inverse (rotation) * (point - position); }
		public Vector3 InverseTransformDirection (Vector3 direction) { return Quaternion.Inverse (rotation) * direction; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the named IEnumerator method up to its first yield, then on game time.</summary>
		public void StartCoroutine (string methodName)
		{
			var body = (System.Collections.IEnumerator)Method (methodName).Invoke (this, null);
			Engine.StartCoroutine (this, methodName, body);
		}

		public void StartCoroutine (System.Collections.IEnumerator routine) { Engine.StartCoroutine (this, null, routine); }

		public void StopCoroutine (string methodName) { Engine.routines.RemoveAll (r => r.owner == this && r.name == methodName); }

		MethodInfo Method (string name) { return GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic); }

		/// <summary>Calls the named method, with the value when it takes one; false when there is none.</summary>
		internal bool Call (string methodName, object value = null)
		{
			MethodInfo m = Method (methodName);
			if (m == null)
				return false;
			try {
				m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
}
