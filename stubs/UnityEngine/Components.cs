// A plain stand-in for the Unity engine: components that hold what the scripts set and read.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		bool kinematic;
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool useGravity = true;

		/// <summary>Turning it kinematic clears the velocity.</summary>
		public bool isKinematic
		{
			get { return kinematic; }
			set {
				kinematic = value;
				if (value)
					velocity = Vector3.zero;
			}
		}
	}

	public class Collider : Component { }

	public struct WheelHit
	{
		public Collider collider;
	}

	public class WheelCollider : Collider
	{
		public float steerAngle, motorTorque, brakeTorque, rpm;
		/// <summary>What the wheel stands on, as the host sets it; null when it is off the ground.</summary>
		public Collider ground;

		public bool GetGroundHit (out WheelHit hit)
		{
			hit = new WheelHit { collider = ground };
			return ground;
		}
	}

	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public class AnimationState
	{
		public float speed = 1f, time, length = 1f;
	}

	public class Animation : Component
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string clip;

		/// <summary>A clip's state, made on first use.</summary>
		public AnimationState this [string name]
		{
			get {
				if (!states.TryGetValue (name, out AnimationState s))
					states [name] = s = new AnimationState ();
				return s;
			}
		}

		/// <summary>The clip that plays and its speed, or null.</summary>
		public string playing { get { return clip == null ? null : string.Format (CultureInfo.InvariantCulture, "{0} at speed {1}", clip, this [clip].speed); } }

		public bool Play (string animation)
		{
			clip = animation;
			return true;
		}

		public void Stop (string name)
		{
			if (clip == name)
				clip = null;
		}
	}

	public class AudioSource : Component
	{
		public float pitch = 1f, volume = 1f, minDistance = 1f, dopplerLevel = 1f;
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
	}

	public class Texture : Object { }

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
		public Rect rect { get { return new Rect { width = sizeDelta.x, height = sizeDelta.y }; } }
	}
}

namespace UnityEngine.UI
{
	public class RawImage : Behaviour
	{
		public Texture texture;
	}

	public class Image : Behaviour { }
}
