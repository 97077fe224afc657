/*
 * Builds the level named Main. Register stores Build in Engine.Levels, and Application.LoadLevel
 * runs it before any frame, so every script's Start sees the references filled in here. Make
 * creates a parented, tagged object at a local position. With adds a Collider ahead of a script,
 * so trigger and collide commands can reach it. Car assembles each of the seven player cars with
 * wheels, fans and effects. Objects that several scripts use, such as the reset points, the
 * joystick knob and the plane icon, are made once and handed to every car.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Main scene from the game's own classes, as the Unity scene would: the objects, their
/// tags, the Inspector's fields and the textures. Fields the scripts leave without a working value
/// get plain ones.
/// </summary>
public static class MainScene
{
	public static void Register ()
	{
		Engine.Levels ["Main"] = Build;
	}

	static Vector3 V (float x, float y, float z) { return new Vector3 (x, y, z); }

	static GameObject Make (string name, Vector3 localPosition, Transform parent = null, string tag = "Untagged")
	{
		var go = new GameObject (name) { tag = tag };
		// The parent is set while the new object still sits at the world origin; localPosition
		// then overwrites the kept world position, so the given position is relative to the
		// parent.
		go.transform.parent = parent;
		go.transform.localPosition = localPosition;
		return go;
	}

	static T With<T> (GameObject go) where T : Component, new()
	{
		// The Collider comes first, so Commands' ColliderOf finds one on any object that carries a
		// script added this way.
		go.AddComponent<Collider> ();
		return go.AddComponent<T> ();
	}

	static void Build ()
	{
		var sound = Make ("forSound", V (0, 0, 0)).AddComponent<BGSound> ();
		// Reflection gives every public AudioSource field of BGSound its own child object named
		// after the field, so a new field of that type is filled with no change here.
		foreach (var field in typeof (BGSound).GetFields ().Where (f => f.FieldType == typeof (AudioSource)))
			field.SetValue (sound, Make (field.Name, V (0, 0, 0), sound.transform).AddComponent<AudioSource> ());

		var canvas = Make ("Canvas", V (0, 0, 0)).AddComponent<RectTransform> ();
		// The canvas is the parentsize that BoostButton's BTScale gets below.
		canvas.sizeDelta = new Vector2 (2064, 900);
		var button = Make ("BoostButton", V (900, -350, 0), canvas.transform);
		button.AddComponent<RectTransform> ();
		var scale = button.AddComponent<BTScale> ();
		scale.parentsize = canvas;
		scale.realwidth = 100;
		scale.realheight = 60;
		var icon = Make ("PlaneIcon", V (900, 350, 0), canvas.transform).AddComponent<RawImage> ();
		var joystick = Make ("Joystick", V (-800, -300, 0), canvas.transform);
		var knob = Make ("Knob", V (0, 0, 0), joystick.transform);

		var resets = Make ("ResetPoints", V (0, 0, -30));
		// ResetPoints sits at z -30, so ResetPoint1 lands at world (0, 0, 60) and ResetPoint2 at
		// (80, 0, 0), turned 90 degrees about y.
		Make ("ResetPoint1", V (0, 0, 90), resets.transform);
		Make ("ResetPoint2", V (80, 0, 30), resets.transform).transform.eulerAngles = V (0, 90, 0);
		// City, dust and CheckPoint carry only a Collider, so they can stand as the other side in
		// trigger and collide commands.
		Make ("City", V (0, 0, 200), null, "CITY").AddComponent<Collider> ();
		Make ("dust", V (0, -0.5f, -60)).AddComponent<Collider> ();
		Make ("CheckPoint", V (0, 0, 30), null, "CheckPoint").AddComponent<Collider> ();
		With<CheckPointScript> (Make ("Ring", V (0, 0, 40)));

		var textures = new[] { new Texture { name = "planegreen" }, new Texture { name = "planered" } };
		// Seven cars, Car0 to Car6, are spaced 10 apart along x from 0 to 60, and all share the
		// reset points, the knob, the icon and the two textures.
		var cars = Enumerable.Range (0, 7).Select (i => Car (i, resets.transform, knob.transform, icon, textures)).ToArray ();

		var cam = Make ("Camera", V (0, 2, -5), null, "MainCamera");
		cam.AddComponent<Camera> ();
		// CamHandle receives the whole car array, not a single car.
		cam.AddComponent<CamHandle> ().UserCar = cars;
		var play = cam.AddComponent<playarea> ();
		// playarea reads these four references in its Start, so they must be set here, before the
		// first frame.
		play.steer = Make ("Steer", V (-800, -300, 0), canvas.transform).AddComponent<Image> ();
		play.left = Make ("Left", V (-900, -300, 0), canvas.transform).AddComponent<Image> ();
		play.right = Make ("Right", V (-700, -300, 0), canvas.transform).AddComponent<Image> ();
		play.Joystick = joystick;

		var aiPath = Make ("AIPath", V (100, 0, 0));
		Make ("AIPoint1", V (0, 0, 50), aiPath.transform);
		Make ("AIPoint2", V (50, 0, 50), aiPath.transform);
		var aiObject = Make ("AICar", V (100, 0, -20));
		// The AI car's wheels are children placed 1 to each side and 1.5 forward or back, as on
		// the player cars.
		var ai = With<AI_Car> (aiObject);
		ai.MyCarRB = aiObject.AddComponent<Rigidbody> ();
		ai.FrontLeftWheel = Make ("AIFL", V (-1, 0, 1.5f), aiObject.transform).AddComponent<WheelCollider> ();
		ai.FrontRightWheel = Make ("AIFR", V (1, 0, 1.5f), aiObject.transform).AddComponent<WheelCollider> ();
		ai.RearLeftWheel = Make ("AIRL", V (-1, 0, -1.5f), aiObject.transform).AddComponent<WheelCollider> ();
		ai.RearRightWheel = Make ("AIRR", V (1, 0, -1.5f), aiObject.transform).AddComponent<WheelCollider> ();
		ai.pathGroup = aiPath.transform;
		ai.distance = 3;

		var walkPath = Make ("WalkPath", V (-50, 0, 0));
		Make ("WalkPoint1", V (0, 0, 20), walkPath.transform);
		Make ("WalkPoint2", V (20, 0, 20), walkPath.transform);
		var manObject = Make ("Man", V (-50, 0, -10));
		// Both walkers start with the walk clip playing before their scripts run.
		manObject.AddComponent<Animation> ().Play ("walk");
		var man = With<CharacterWalking> (manObject);
		man.pathGroup = walkPath.transform;
		man.distance = 1;
		var girlObject = Make ("Girl", V (-45, 0, -10));
		girlObject.AddComponent<Animation> ().Play ("walk");
		var girl = With<CharacterWalkinggirl> (girlObject);
		girl.pathGroup = walkPath.transform;
		girl.distance = 1;

		var plane = Make ("Plane", V (0, 30, -100));
		plane.AddComponent<Animation> ();
		With<AIFLY> (plane);
		Make ("END", V (0, 30, 100)).AddComponent<Collider> ();

		var flyCam = Make ("FlyCam", V (0, 3, -8));
		flyCam.AddComponent<Camera> ();
		var follow = flyCam.AddComponent<FolowCam> ();
		// FlyCam follows only the first car.
		follow.car = cars [0].transform;
		follow.distance = V (0, 3, -8);
		follow.positiondamping = 5;
		follow.rotationdamping = 5;
		Make ("Showroom", V (0, 0, -100)).AddComponent<CarRotation> ();
	}

	static GameObject Car (int i, Transform resets, Transform knob, RawImage icon, Texture[] textures)
	{
		var car = Make ("Car" + i, V (i * 10, 0, 0), null, "UserCar");
		car.AddComponent<Rigidbody> ();
		car.AddComponent<Animation> ();
		var drive = With<DriveMe> (car);
		var damage = car.AddComponent<CarDamage2> ();
		drive.FrontLeftWheel = Make ("FL", V (-1, 0, 1.5f), car.transform).AddComponent<WheelCollider> ();
		drive.FrontRightWheel = Make ("FR", V (1, 0, 1.5f), car.transform).AddComponent<WheelCollider> ();
		drive.RearLeftWheel = Make ("RL", V (-1, 0, -1.5f), car.transform).AddComponent<WheelCollider> ();
		drive.RearRightWheel = Make ("RR", V (1, 0, -1.5f), car.transform).AddComponent<WheelCollider> ();
		// Fan is a local function, so each fan captures this car and its DriveMe.
		GameObject Fan (string name, float x, int main)
		{
			var fanObject = Make (name, V (x, 1, 0), car.transform, "FAN");
			var fan = With<Fan> (fanObject);
			fan.DM = drive;
			fan.Imain = main;
			// Each fan gets its own loaded FallingWing object; the cast holds because
			// Resources.Load gives a GameObject here.
			fan.Wings = (GameObject)Resources.Load ("FallingWing");
			return fanObject;
		}
		// Only MainFan gets Imain 1; Wings holds the left fan, the right fan and then the main
		// one.
		damage.Wings = new[] { Fan ("Fan1", -2, 0), Fan ("Fan2", 2, 0), Fan ("MainFan", 0, 1) };
		drive.particle = new[] { Make ("Boost", V (0, 0, -2), car.transform) };
		drive.LightB = Make ("BrakeLight", V (0, 0.5f, -2), car.transform);
		drive.dust = Make ("Dust", V (0, 0, -2), car.transform).AddComponent<ParticleSystem> ();
		drive.ResetPoint = resets;
		drive.JoyObject = knob;
		drive.planeimg = icon;
		// textures[0] and textures[1] are the planegreen and planered textures made in Build.
		drive.planegreen = textures [0];
		drive.planered = textures [1];
		return car;
	}
}
