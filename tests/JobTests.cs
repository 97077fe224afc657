/*
 * Drives the Main scene through text commands and checks component state after each step. The
 * constructor resets the scene before every test. Do then issues a player's commands and requires
 * each one to reply with an empty string. The lookup helpers read wheels, rigidbodies, audio
 * sources, animations and preferences back. Many asserted values depend on the exact "wait"
 * lengths used. Parallel runs are turned off because the tests share static state such as
 * Engine.Objects, PlayerPrefs and DriveMe.IsFlyCar.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// One test for each job of ../shared/JOBS.md, then the rules the jobs rest on; each from a freshly
/// loaded Main with empty PlayerPrefs, through the example's commands as a player gives them.
/// </summary>
public class JobTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so this constructor gives each test its own
	/// fresh scene.
	/// </summary>
	public JobTests () { Fresh (); }

	/// <summary>
	/// All PlayerPrefs are deleted before Main is loaded, so settings such as Input_Controllers or
	/// selectedCar from an earlier test cannot reach the new scene.
	/// </summary>
	static void Fresh ()
	{
		Engine.Clear ();
		PlayerPrefs.DeleteAll ();
		MainScene.Register ();
		Application.LoadLevel ("Main");
	}

	/// <summary>
	/// Lines run in order. The first reply that is not "" fails the test at that command, and the
	/// rest never run.
	/// </summary>
	static void Do (params string[] lines)
	{
		foreach (string line in lines)
			Assert.Equal ("", Commands.Run (line));
	}

	/// <summary>
	/// Each helper resolves its object through Commands.Named on every call, so Car finds the new
	/// Car0 after RestartClick rather than keeping a stale reference.
	/// </summary>
	static T Get<T> (string name) where T : Component { return Commands.Named (name).GetComponent<T> (); }
	static DriveMe Car { get { return Get<DriveMe> ("Car0"); } }
	static bool Active (string name) { return Commands.Named (name).activeInHierarchy; }
	/// <summary>
	/// Checks Engine.Objects directly rather than going through Named, so it can confirm that an
	/// object such as Sparks is gone.
	/// </summary>
	static bool Exists (string name) { return Engine.Objects.Any (o => o.name == name); }
	/// <summary>
	/// Passes when actual lies in the closed range expected ± within. For example, Near (54,
	/// 54.005) passes with the default 0.01.
	/// </summary>
	static void Near (float expected, float actual, float within = 0.01f) { Assert.InRange (actual, expected - within, expected + within); }

	/// <summary>
	/// 12 along z is above the lift-off threshold found in FlightRules. The 3.2 s wait goes past
	/// the 3.1 s mark at which the wings finish opening.
	/// </summary>
	static void TakeOff ()
	{
		Do ("wait 0.02", "click Car0 PlaneTakeClick", "set Car0 Rigidbody.velocity 0,0,12", "wait 3.2");
		Assert.True (DriveMe.IsFlyCar);
	}

	/// <summary>
	/// 15 along z must read as 54 on both the car and the sound object, which is 15 × 3.6. At that
	/// speed the rear wheel gets 200 brake and no motor torque. BreakDown while stopped gives -500
	/// motor torque and lights the brake light.
	/// </summary>
	[Fact]
	public void GroundDriving ()
	{
		var rl = Get<WheelCollider> ("RL");
		var sound = Get<BGSound> ("forSound");
		Do ("wait 0.02", "press up", "wait 0.02");
		Assert.Equal ((500f, 0f), (rl.motorTorque, rl.brakeTorque));
		Do ("set Car0 Rigidbody.velocity 0,0,15", "wait 0.04");
		Near (54, Car.speed);
		Near (54, sound.CurentSpeed);
		Assert.Equal ((0f, 200f), (rl.motorTorque, rl.brakeTorque));
		Do ("release up", "set Car0 Rigidbody.velocity 0,0,0", "click Car0 BreakDown", "wait 0.02");
		Assert.Equal ((-500f, 0f), (rl.motorTorque, rl.brakeTorque));
		Assert.True (Active ("BrakeLight") && sound.IsACCELARATING);
		Do ("click Car0 BreakUp", "wait 0.02");
		Assert.Equal ((0f, 200f), (rl.motorTorque, rl.brakeTorque));
		Assert.False (Active ("BrakeLight") || sound.IsACCELARATING);
	}

	/// <summary>
	/// The direction depends on the wheel's rpm. With rpm 5 and down pressed, the wheel brakes at
	/// 1500 instead of driving. LiverDown at rpm -5 also brakes, and only at rpm 0 does the 500
	/// motor torque apply.
	/// </summary>
	[Fact]
	public void PedalsBrakeFirstWhileAWheelTurnsTheOtherWay ()
	{
		var rl = Get<WheelCollider> ("RL");
		Do ("wait 0.02", "set RL WheelCollider.rpm 5", "press down", "wait 0.02");
		Assert.Equal ((0f, 1500f), (rl.motorTorque, rl.brakeTorque));
		Do ("release down", "set RL WheelCollider.rpm -5", "click Car0 LiverDown", "wait 0.02");
		Assert.Equal (1500f, rl.brakeTorque);
		Do ("set RL WheelCollider.rpm 0", "wait 0.02");
		Assert.Equal ((500f, 0f), (rl.motorTorque, rl.brakeTorque));
	}

	/// <summary>
	/// Each Input_Controllers value steers from a different source. In mode 1 the left key gives
	/// -30, and touchDownRight gives only 16 at speed 10. In mode 3 the knob at x 1.5 gives 30. In
	/// mode 4, currentsteer is used while leftCheck holds, and both angles drop to 0 once it is
	/// cleared.
	/// </summary>
	[Fact]
	public void SteeringByControlMode ()
	{
		var fl = Get<WheelCollider> ("FL");
		Do ("pref Input_Controllers 1", "wait 0.02", "press left", "wait 0.02");
		Near (-30, fl.steerAngle);
		Do ("release left", "click Car0 touchDownRight", "set Car0 Rigidbody.velocity 0,0,10", "wait 0.02");
		Near (16, fl.steerAngle);
		Do ("pref Input_Controllers 3", "set Knob Transform.localPosition 1.5,0,0", "wait 0.02");
		Near (30, fl.steerAngle);
		Do ("pref Input_Controllers 4", "set Car0 DriveMe.leftCheck true", "set Car0 DriveMe.currentsteer -20", "wait 0.02");
		Near (-20, fl.steerAngle);
		Do ("set Car0 DriveMe.leftCheck false", "wait 0.02");
		Assert.Equal ((0f, 0f), (fl.steerAngle, Car.currentsteer));
	}

	/// <summary>
	/// The boost starts 0.02 s in. The next 0.02 s plus 9.94 s puts it 9.96 s after the click, so
	/// it is still active. A further 0.04 s reaches 10 s, and torque and top speed fall to 1000 and
	/// 40. The wheel torque follows one 0.02 s step later.
	/// </summary>
	[Fact]
	public void BoostForTenSeconds ()
	{
		Do ("wait 0.02", "click Car0 BusterStart", "wait 0.02");
		Assert.Equal ((2000f, 100f, 2000f), (Car.maxTroque, Car.topSpeed, Get<WheelCollider> ("RL").motorTorque));
		Do ("click Car0 LiverDown", "wait 9.94");
		Assert.True (Active ("Boost"));
		Do ("wait 0.04");
		Assert.Equal ((1000f, 40f), (Car.maxTroque, Car.topSpeed));
		Assert.False (Active ("Boost"));
		Do ("wait 0.02");
		Assert.Equal (1000f, Get<WheelCollider> ("RL").motorTorque);
	}

	/// <summary>
	/// At 2.9 s after the click the wings are opening and DestroyFan is still false. By 3.1 s it is
	/// set. A second click plays the clip backward from time 1, turns gravity back on even though
	/// it was switched off, and stores plane 0 with the red icon.
	/// </summary>
	[Fact]
	public void WingsOpenAndClose ()
	{
		var anim = Get<Animation> ("Car0");
		Do ("wait 0.02", "click Car0 PlaneTakeClick", "wait 2.9");
		Assert.Equal ("Take 001 at speed 1", anim.playing);
		Assert.True (Car.IsFan && Active ("Boost") && !Car.DestroyFan);
		Assert.Equal ((1, "planegreen"), (PlayerPrefs.GetInt ("plane"), Get<RawImage> ("PlaneIcon").texture.name));
		Do ("wait 0.2");
		Assert.True (Car.DestroyFan);
		Do ("set Car0 Rigidbody.useGravity false", "click Car0 PlaneTakeClick");
		Assert.Equal (("Take 001 at speed -1", 1f), (anim.playing, anim ["Take 001"].time));
		Assert.True (Get<Rigidbody> ("Car0").useGravity);
		Assert.False (Car.IsFan || Car.DestroyFan || DriveMe.IsFlyCar || Active ("Boost"));
		Assert.Equal ((0, "planered"), (PlayerPrefs.GetInt ("plane"), Get<RawImage> ("PlaneIcon").texture.name));
	}

	/// <summary>
	/// Lift-off happens within one 0.02 s step at 12. Once flying, the car covers 10 units of z per
	/// second. Centring the knob for 8 s levels pitch and roll, while the heading gained from the
	/// turn stays.
	/// </summary>
	[Fact]
	public void TakeOffAndFlight ()
	{
		var rl = Get<WheelCollider> ("RL");
		Do ("wait 0.02", "click Car0 PlaneTakeClick", "set Car0 Rigidbody.velocity 0,0,12", "wait 0.02");
		Assert.True (DriveMe.IsFlyCar);
		Assert.False (Get<Rigidbody> ("Car0").useGravity);
		Assert.Equal ((0f, 1500f), (rl.motorTorque, rl.brakeTorque));
		Do ("wait 3.2");
		Assert.True (Active ("Joystick"));
		Assert.False (Get<Image> ("Steer").enabled || Get<Image> ("Left").enabled || Get<Image> ("Right").enabled);
		float z = Car.transform.position.z;
		Do ("wait 1");
		Near (10, Car.transform.position.z - z, 0.05f);
		Do ("set Knob Transform.localPosition 2,-3,0", "wait 0.02");
		Vector3 turned = Car.transform.eulerAngles;
		Assert.True (turned.x > 0.5f && turned.y > 0.5f && turned.z > 180f, turned.ToString ());
		Do ("set Knob Transform.localPosition 0,0,0", "wait 8");
		Near (0, Car.transform.eulerAngles.x, 0.1f);
		Assert.True (Car.transform.eulerAngles.z > 359.9f);
		Near (turned.y, Car.transform.eulerAngles.y, 0.1f);
	}

	/// <summary>
	/// The lift-off threshold lies between 11.9 and 11.95. A height of 45 is pulled down to exactly
	/// 40.
	/// </summary>
	[Fact]
	public void FlightRules ()
	{
		Do ("wait 0.02", "click Car0 PlaneTakeClick", "set Car0 Rigidbody.velocity 0,0,11.9", "wait 0.02");
		Assert.False (DriveMe.IsFlyCar);
		Do ("set Car0 Rigidbody.velocity 0,0,11.95", "wait 0.04");
		Assert.True (DriveMe.IsFlyCar);
		Do ("set Car0 Transform.position 0,45,0", "wait 0.02");
		Assert.Equal (40f, Car.transform.position.y);
	}

	/// <summary>
	/// A City hit 1 s after take-off leaves Fan1 alone. The hit at 3.1 s breaks it, hides the boost
	/// and spawns Sparks and FallingWing. These last under 1 s and under 5 s.
	/// </summary>
	[Fact]
	public void FanHitsTheCity ()
	{
		Do ("wait 0.02", "click Car0 PlaneTakeClick", "wait 1", "collide Car0 City Fan1");
		Assert.True (Active ("Fan1"));
		Do ("wait 2.1", "collide Car0 City Fan1");
		Assert.False (Commands.Named ("Fan1").activeSelf);
		Assert.True (Exists ("Sparks") && Exists ("FallingWing") && Car.IsFan && !Active ("Boost"));
		Do ("wait 1");
		Assert.False (Exists ("Sparks"));
		Do ("wait 4");
		Assert.False (Exists ("FallingWing"));
	}

	/// <summary>
	/// After a MainFan hit, gravity returns and the take-off click no longer produces flight.
	/// </summary>
	[Fact]
	public void MainFanHitEndsFlight ()
	{
		TakeOff ();
		Do ("collide Car0 City MainFan");
		Assert.True (Car.IsMainFan && Get<Rigidbody> ("Car0").useGravity);
		Assert.False (DriveMe.IsFlyCar || Car.IsFan);
		Do ("click Car0 PlaneTakeClick", "wait 0.02");
		Assert.False (DriveMe.IsFlyCar);
	}

	/// <summary>
	/// Both a collision and a trigger with City land the car. Each one rewinds the wing clip and
	/// clears the fan flags.
	/// </summary>
	[Fact]
	public void TouchingTheCityInFlightLands ()
	{
		var anim = Get<Animation> ("Car0");
		TakeOff ();
		Do ("collide Car0 City");
		Assert.False (DriveMe.IsFlyCar || Car.IsFan);
		Assert.Equal (("Take 001 at speed -1", 1f, 0, "planered"), (anim.playing, anim ["Take 001"].time, PlayerPrefs.GetInt ("plane"), Get<RawImage> ("PlaneIcon").texture.name));
		Do ("set Car0 Rigidbody.velocity 0,0,0", "wait 0.02");
		TakeOff ();
		Do ("trigger Car0 City");
		Assert.False (DriveMe.IsFlyCar || Car.IsFan || Car.DestroyFan);
		Assert.Equal (("Take 001 at speed -1", 1f), (anim.playing, anim ["Take 001"].time));
		Assert.True (Get<Rigidbody> ("Car0").useGravity);
	}

	/// <summary>
	/// The first pair of clicks opens and then closes the wings, so the hit at 3.1 s leaves Fan1
	/// intact. After the wings reopen, both fans break. RepairCAR restores them, zeroes every
	/// Fan.Check and stores plane 1 with the green icon.
	/// </summary>
	[Fact]
	public void Repair ()
	{
		Do ("wait 0.02", "click Car0 PlaneTakeClick", "click Car0 PlaneTakeClick", "wait 3.1", "collide Car0 City Fan1");
		Assert.True (Active ("Fan1"));
		Do ("click Car0 PlaneTakeClick", "wait 3.1", "collide Car0 City Fan1", "collide Car0 City MainFan", "click Car0 RepairCAR");
		Assert.True (Active ("Fan1") && Active ("MainFan") && Car.IsFan && !Car.IsMainFan);
		Assert.All (Commands.Named ("Car0").GetComponentsInChildren<Fan> (), f => Assert.Equal (0, f.Check));
		Assert.Equal ((1, "planegreen"), (PlayerPrefs.GetInt ("plane"), Get<RawImage> ("PlaneIcon").texture.name));
	}

	/// <summary>
	/// From (70,0,25) the reset places the car at (80,0,0) facing 90 degrees, zeroes its velocity
	/// and plays BTSound.
	/// </summary>
	[Fact]
	public void ResetToNearestPoint ()
	{
		Do ("wait 0.02", "set Car0 Transform.position 70,0,25", "set Car0 Rigidbody.velocity 0,0,5", "click Car0 ResetCar");
		Assert.Equal ("(80, 0, 0) (0, 90, 0)", Car.transform.position + " " + Car.transform.eulerAngles);
		Assert.Equal (Vector3.zero, Get<Rigidbody> ("Car0").velocity);
		Assert.True (Get<AudioSource> ("BTSound").isPlaying);
	}

	/// <summary>
	/// Restart destroys the old Car0 and puts a new one at the origin. The same BGSound stays as
	/// the only forSound object and as BGSound.Instance.
	/// </summary>
	[Fact]
	public void RestartKeepsOneSoundObject ()
	{
		var sound = Get<BGSound> ("forSound");
		var oldCar = Commands.Named ("Car0");
		Do ("wait 0.02", "set Car0 Transform.position 5,0,5", "click Car0 RestartClick", "wait 0.04");
		Assert.True (oldCar == null);
		Assert.Equal (Vector3.zero, Car.transform.position);
		Assert.Single (Engine.Objects, o => o.name == "forSound");
		Assert.Same (sound, Get<BGSound> ("forSound"));
		Assert.Same (sound, BGSound.Instance);
	}

	/// <summary>
	/// The CheckPoint object is removed on its trigger. The ring stays hidden for 10 s: it is still
	/// hidden after 9.9 s and visible again at 10.0 s.
	/// </summary>
	[Fact]
	public void Pickups ()
	{
		Do ("wait 0.02", "trigger Car0 CheckPoint", "wait 0.1", "trigger Ring Car0");
		Assert.False (Exists ("CheckPoint") || Active ("Ring"));
		Do ("wait 9.9");
		Assert.False (Active ("Ring"));
		Do ("wait 0.1");
		Assert.True (Active ("Ring"));
	}

	/// <summary>
	/// Dust plays only when both rear wheels are on dust and the car moves at speed 5. At speed 2
	/// it stops.
	/// </summary>
	[Fact]
	public void Dust ()
	{
		var dust = Get<ParticleSystem> ("Dust");
		Do ("wait 0.02", "set RL WheelCollider.ground dust", "set Car0 Rigidbody.velocity 0,0,5", "wait 0.04");
		Assert.False (dust.isPlaying);
		Do ("set RR WheelCollider.ground dust", "wait 0.02");
		Assert.True (dust.isPlaying);
		Do ("set Car0 Rigidbody.velocity 0,0,2", "wait 0.04");
		Assert.False (dust.isPlaying);
	}

	/// <summary>
	/// The AI car advances its point index as it reaches each position and wraps from 2 back to 0.
	/// Creeping at 2.5 gives -1 motor and 100 brake. BreakCar sets 30000 brake, and 20 s later the
	/// car sits at (100,0,-20).
	/// </summary>
	[Fact]
	public void AITrafficCar ()
	{
		var ai = Get<AI_Car> ("AICar");
		var fl = Get<WheelCollider> ("AIFL");
		var rl = Get<WheelCollider> ("AIRL");
		Do ("wait 0.02");
		Assert.Equal ((0, 0f, 20f, 0f), (ai.curentObj, fl.steerAngle, rl.motorTorque, rl.brakeTorque));
		Do ("set AICar Transform.position 100,0,-2", "set AICar Rigidbody.velocity 0,0,2.5", "wait 0.02");
		Assert.Equal ((1, -1f, 100f), (ai.curentObj, rl.motorTorque, rl.brakeTorque));
		Do ("set AICar Rigidbody.velocity 0,0,0", "set AICar Transform.position 100,0,48", "wait 0.04");
		Assert.Equal (2, ai.curentObj);
		Near (49.96f, fl.steerAngle);
		Do ("set AICar Transform.position 149,0,50", "wait 0.02");
		Assert.Equal (0, ai.curentObj);
		Do ("click AICar BreakCar");
		Assert.Equal (30000f, fl.brakeTorque);
		Do ("wait 20");
		Assert.Equal (new Vector3 (100, 0, -20), ai.transform.position);
	}

	/// <summary>
	/// The plane moves 7 units of z per second, and hitting END puts it back at (0,30,-100).
	/// </summary>
	[Fact]
	public void AIPlane ()
	{
		Do ("wait 0.02");
		Assert.Equal ("Take 001 at speed 1", Get<Animation> ("Plane").playing);
		float z = Get<Transform> ("Plane").position.z;
		Do ("wait 1");
		Near (z + 7, Get<Transform> ("Plane").position.z);
		Do ("collide Plane END");
		Assert.Equal (new Vector3 (0, 30, -100), Get<Transform> ("Plane").position);
	}

	/// <summary>
	/// The man reaches point 1 by 5.2 s. A car hit stops both walkers, plays death and their
	/// voices. After 20 s the man walks again from (-50,0,-10) at point 0.
	/// </summary>
	[Fact]
	public void Pedestrians ()
	{
		var man = Get<CharacterWalking> ("Man");
		Do ("wait 5.2");
		Assert.Equal (1, man.curentObj);
		Do ("trigger Man Car0", "trigger Girl Car0");
		Assert.False (man.Walk || Get<CharacterWalkinggirl> ("Girl").Walk);
		Assert.Equal ("death at speed 1", Get<Animation> ("Man").playing);
		Assert.True (Get<AudioSource> ("manvoice").isPlaying && Get<AudioSource> ("girlvoice").isPlaying);
		Do ("wait 20");
		Assert.True (man.Walk);
		Assert.Equal ((new Vector3 (-50, 0, -10), 0, "walk at speed 1"), (man.transform.position, man.curentObj, Get<Animation> ("Man").playing));
	}

	/// <summary>
	/// At speed 10 the HighAcc pitch and volume are both 0.72, and the HighDicc volume is 0.28.
	/// </summary>
	[Fact]
	public void EngineSoundFollowsTheCar ()
	{
		Do ("wait 0.02", "set Car0 Rigidbody.velocity 0,0,10", "wait 0.06", "click forSound bgPlay", "click forSound SkidPlay");
		Assert.All (new[] { "HighAcc", "LowAcc", "HighDicc", "LowDicc", "BackGroundSound", "skid" }, s => Assert.True (Get<AudioSource> (s).isPlaying));
		Near (0.72f, Get<AudioSource> ("HighAcc").pitch);
		Near (0.72f, Get<AudioSource> ("HighAcc").volume);
		Near (0.28f, Get<AudioSource> ("HighDicc").volume);
		Do ("click forSound bgStop", "click forSound SkidStop");
		Assert.False (Get<AudioSource> ("BackGroundSound").isPlaying || Get<AudioSource> ("skid").isPlaying);
	}

	/// <summary>
	/// At speed 2 the low pair splits 0.72/0.28, and the high pair's volumes still add up to 1.
	/// LiverUp silences the low pair. With the sound2 preference at 1, a reset plays no BTSound.
	/// </summary>
	[Fact]
	public void SoundRules ()
	{
		Do ("wait 0.02", "click Car0 LiverDown", "set Car0 Rigidbody.velocity 0,0,2", "wait 0.06");
		Near (0.72f, Get<AudioSource> ("LowAcc").volume);
		Near (0.28f, Get<AudioSource> ("LowDicc").volume);
		Near (1f, Get<AudioSource> ("HighAcc").volume + Get<AudioSource> ("HighDicc").volume);
		Do ("click Car0 LiverUp", "wait 0.02");
		Assert.Equal ((0f, 0f), (Get<AudioSource> ("LowAcc").volume, Get<AudioSource> ("LowDicc").volume));
		Do ("pref sound2 1", "click Car0 ResetCar");
		Assert.False (Get<AudioSource> ("BTSound").isPlaying);
	}

	/// <summary>
	/// Only Car2 is active. After 5 s the camera's y and z equal the 1.8 height and 4.3 distance
	/// that lead that group's presets below. Driving at -20 z turns the camera's yaw into 130–140
	/// and sets the field of view to 70.
	/// </summary>
	[Fact]
	public void ChaseCamera ()
	{
		var cam = Get<Transform> ("Camera");
		Do ("pref selectedCar 2", "wait 5");
		Assert.True (Active ("Car2"));
		Assert.DoesNotContain (new[] { 0, 1, 3, 4, 5, 6 }, i => Active ("Car" + i));
		Assert.Equal ("(20, 1.8, -4.3)", cam.position.ToString ());
		Do ("set Car2 Rigidbody.velocity 0,0,-20", "wait 5");
		Assert.InRange (cam.eulerAngles.y, 130f, 140f);
		Near (70, Get<Camera> ("Camera").fieldOfView);
	}

	/// <summary>
	/// Fresh runs again inside the loop because the constructor resets only once per test. Each
	/// string lists height/distance after three successive CamClick presses.
	/// </summary>
	[Fact]
	public void CamClickCyclesTheGroupsPresets ()
	{
		foreach (var (car, presets) in new[] { (0, "1.5/3.3 1.2/3 1.8/3.5"), (2, "1.8/4.3 2/5 2.5/4.5") }) {
			Fresh ();
			Do ("pref selectedCar " + car, "wait 0.02");
			var cam = Get<CamHandle> ("Camera");
			string seen = string.Join (" ", Enumerable.Range (0, 3).Select (_ => {
				Do ("click Camera CamClick");
				return cam.height + "/" + cam.distance;
			}));
			Assert.Equal (presets, seen);
		}
	}

	/// <summary>
	/// The offset (0,3,-8) has length √(3²+8²) ≈ 8.544. So this check shows the camera points
	/// straight at the car, and its roll follows the car's 30 degrees.
	/// </summary>
	[Fact]
	public void FollowCamera ()
	{
		var fly = Get<Transform> ("FlyCam");
		Do ("set Car0 Transform.eulerAngles 0,90,30", "wait 3");
		Vector3 wanted = Car.transform.position + Car.transform.rotation * new Vector3 (0, 3, -8);
		Assert.True (Vector3.Distance (wanted, fly.position) < 0.01f);
		Assert.True (Vector3.Distance (Car.transform.position - fly.position, fly.rotation * Vector3.forward * 8.544f) < 0.05f);
		Assert.InRange (fly.eulerAngles.z, 25f, 35f);
	}

	/// <summary>
	/// A 1032×1200 canvas shrinks the button from 150×90 to 100×60, which is two thirds in each
	/// direction.
	/// </summary>
	[Fact]
	public void ButtonScaling ()
	{
		var size = Get<RectTransform> ("BoostButton");
		Do ("wait 0.02");
		Assert.Equal ("(150, 90)", size.sizeDelta.ToString ());
		Do ("set Canvas RectTransform.sizeDelta 1032,1200", "wait 0.02");
		Assert.Equal ("(100, 60)", size.sizeDelta.ToString ());
	}

	/// <summary>
	/// A time scale of 0 is set back to 1 within one step. After that, the showroom turns 20
	/// degrees per second.
	/// </summary>
	[Fact]
	public void Turntable ()
	{
		Time.timeScale = 0f;
		Do ("wait 0.02");
		Assert.Equal (1f, Time.timeScale);
		float y = Get<Transform> ("Showroom").eulerAngles.y;
		Do ("wait 1");
		Near (y + 20, Get<Transform> ("Showroom").eulerAngles.y);
	}

	/// <summary>
	/// Mode 3 shows the joystick from the start. In mode 1, landing brings back the Left and Right
	/// buttons and hides the joystick.
	/// </summary>
	[Fact]
	public void ControlLayoutAtStartAndAfterFlight ()
	{
		Do ("pref Input_Controllers 3", "wait 0.02");
		Assert.True (Active ("Joystick"));
		Assert.False (Get<Image> ("Left").enabled || Get<Image> ("Right").enabled || Get<Image> ("Steer").enabled);
		Do ("pref Input_Controllers 1");
		TakeOff ();
		Do ("click Car0 PlaneTakeClick");
		Assert.True (Get<Image> ("Left").enabled && Get<Image> ("Right").enabled);
		Assert.False (Active ("Joystick") || Get<Image> ("Steer").enabled);
	}
}
