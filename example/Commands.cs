/*
 * Turns each text line into one engine action or query. Run splits the line on spaces and
 * dispatches on the first word. Named finds objects, ColliderOf and Hit build the physics
 * arguments, Set and Parse write members, and Show and Format build the report. Failures come back
 * as text, not exceptions, and an empty string means the command did its work silently. All state
 * lives in Engine, PlayerPrefs and the scene objects.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// A player's input and what the engine would give, one command a line (see the README). A line
/// it cannot follow answers why.
/// </summary>
public static class Commands
{
	public static string Run (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			// An empty or all-space line has no words and takes the empty case, which does
			// nothing.
			switch (w.Length == 0 ? "" : w [0]) {
			case "":
				break;
			case "pref":
				PlayerPrefs.SetInt (w [1], int.Parse (w [2]));
				break;
			case "press":
				Engine.Keys.Add (w [1]);
				break;
			case "release":
				Engine.Keys.Remove (w [1]);
				break;
			case "click":
				Named (w [1]).SendMessage (w [2]);
				break;
			case "set":
				Set (Named (w [1]), w [2], w [3]);
				break;
			case "trigger": {
					GameObject a = Named (w [1]), b = Named (w [2]);
					// ColliderOf throws when an object has no Collider; an object with no
					// OnTriggerEnter method is passed over.
					a.SendMessage ("OnTriggerEnter", ColliderOf (b), SendMessageOptions.DontRequireReceiver);
					b.SendMessage ("OnTriggerEnter", ColliderOf (a), SendMessageOptions.DontRequireReceiver);
					break;
				}
			case "collide": {
					GameObject a = Named (w [1]), b = Named (w [2]);
					// The optional fourth word names a part of a, searched in a itself and its
					// active descendants, whose Collider becomes a's contact collider; an inactive
					// a yields no parts, so the search fails.
					GameObject part = w.Length < 4 ? a : a.GetComponentsInChildren<Transform> ().FirstOrDefault (t => t.name == w [3])?.gameObject
						?? throw new ArgumentException (a.name + " has no active child " + w [3]);
					// a gets a Collision from b touching at a's part, and b gets one from a
					// touching at b's own Collider.
					a.SendMessage ("OnCollisionEnter", Hit (b, ColliderOf (part)), SendMessageOptions.DontRequireReceiver);
					b.SendMessage ("OnCollisionEnter", Hit (a, ColliderOf (b)), SendMessageOptions.DontRequireReceiver);
					break;
				}
			case "wait":
				// Seconds become whole 0.02 s frames, rounded: wait 1 runs 50 frames, wait 0.1
				// runs 5, and zero or a negative time runs none.
				for (long i = (long)Math.Round (double.Parse (w [1], CultureInfo.InvariantCulture) / 0.02); i > 0; i--)
					Engine.Frame ();
				break;
			case "show":
				return Show (Named (w [1]));
			default:
				return "unknown command: " + w [0];
			}
		} catch (IndexOutOfRangeException) {
			return "too few words: " + line;
		} catch (Exception e) {
			return e.Message;
		}
		return "";
	}

	/// <summary>The object of that name, an active one first.</summary>
	public static GameObject Named (string name)
	{
		// OrderBy on the inactive flag puts false first and keeps creation order among equals, so
		// the first active match wins, else the first inactive one.
		return Engine.Objects.Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ()
			?? throw new ArgumentException ("no object named " + name);
	}

	static Collider ColliderOf (GameObject go)
	{
		return go.GetComponent<Collider> () ?? throw new ArgumentException (go.name + " has no Collider");
	}

	static Collision Hit (GameObject other, Collider mine)
	{
		// The single contact sits at the position of the collider's object.
		return new Collision { gameObject = other, contacts = new[] { new ContactPoint { point = mine.transform.position, thisCollider = mine } } };
	}

	static void Set (GameObject go, string member, string value)
	{
		string[] typeAndName = member.Split ('.');
		// Matches a component by its short type name and takes the first one on the object.
		Component c = go.GetComponents<Component> ().FirstOrDefault (x => x.GetType ().Name == typeAndName [0])
			?? throw new ArgumentException (go.name + " has no " + typeAndName [0]);
		Type type = c.GetType ();
		// Public fields of that name are tried before writable public properties.
		if (type.GetField (typeAndName [1]) is FieldInfo f)
			f.SetValue (c, Parse (value, f.FieldType));
		else if (type.GetProperty (typeAndName [1]) is PropertyInfo p && p.CanWrite)
			p.SetValue (c, Parse (value, p.PropertyType));
		else
			throw new ArgumentException (typeAndName [0] + " has no settable " + typeAndName [1]);
	}

	static object Parse (string value, Type type)
	{
		if (type == typeof (Vector3) || type == typeof (Vector2)) {
			float[] n = value.Split (',').Select (s => float.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
			// A Vector3 given two numbers gets z 0, so "1,2" gives (1, 2, 0); a Vector2 ignores a
			// third number.
			return type == typeof (Vector2) ? new Vector2 (n [0], n [1]) : new Vector3 (n [0], n [1], n.Length > 2 ? n [2] : 0);
		}
		if (type == typeof (GameObject))
			return Named (value);
		// For any component type, base types included, takes the first component on the named
		// object that is an instance of it.
		if (typeof (Component).IsAssignableFrom (type))
			return Named (value).GetComponents<Component> ().FirstOrDefault (type.IsInstanceOfType)
				?? throw new ArgumentException (value + " has no " + type.Name);
		// Everything else goes through Convert.ChangeType with the invariant culture, so "2.5"
		// reads as 2.5 for a float field.
		return Convert.ChangeType (value, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Whether it is active, where it is, and its components' public fields and properties.</summary>
	static string Show (GameObject go)
	{
		var s = new StringBuilder ();
		s.Append (go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", rotation " + go.transform.eulerAngles);
		foreach (Component c in go.GetComponents<Component> ()) {
			s.Append ("\n  " + c.GetType ().Name + ":");
			// Fields come before properties; indexers are skipped because GetValue would need an
			// index.
			var members = c.GetType ().GetFields ().Select (f => (f.Name, f.DeclaringType, Value: f.GetValue (c)))
				.Concat (c.GetType ().GetProperties ().Where (p => p.GetIndexParameters ().Length == 0)
					.Select (p => (p.Name, p.DeclaringType, Value: p.GetValue (c))));
			// Drops members declared on Component and Object, such as gameObject and transform.
			foreach (var m in members.Where (m => m.DeclaringType != typeof (Component) && m.DeclaringType != typeof (Object)))
				s.Append (" " + m.Name + "=" + Format (m.Value));
		}
		return s.ToString ();
	}

	static string Format (object value)
	{
		switch (value) {
		case null:
			return "null";
		case Object o:
			// A destroyed Unity object converts to false and prints as null.
			return o ? o.name : "null";
		case float x:
			// Floats show at most three decimals: 1.23456 prints 1.235 and 2 prints 2.
			return x.ToString ("0.###", CultureInfo.InvariantCulture);
		// The string case must come before IEnumerable, or text would print as a list of
		// characters.
		case string text:
			return text;
		case IEnumerable list:
			// Arrays and other sequences print each element through Format, nested ones included.
			return "[" + string.Join (", ", list.Cast<object> ().Select (Format)) + "]";
		default:
			return Convert.ToString (value, CultureInfo.InvariantCulture);
		}
	}
}
