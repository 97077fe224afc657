/*
 * Drives a wheel-collider car around a loop of waypoints taken from the children of pathGroup.
 * While IsRunnable is set, each frame GetSteer turns the front wheels toward the current waypoint,
 * moves on to the next one and picks a speed cap. RunJeep then drives or brakes the rear wheels to
 * stay under that cap. A coroutine started in Start checks every ResetTime seconds whether the car
 * has moved on the ground plane, and calls ResetMe to restore the start pose and starting waypoint
 * if it has not.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class AI_Car : MonoBehaviour
{
	public float maxTroque = 20;
	public float TurnSpeed = 6f;
	public float MaxSpeed = 25f;
	float topSpeed = 25f;

	float decellarationSpeed=100; float maxsteer = 50f;

	public Rigidbody MyCarRB;
	public WheelCollider FrontLeftWheel, FrontRightWheel, RearLeftWheel, RearRightWheel;

	public float speed;
	float currentSpeed1;float currentSpeed;

	public bool IsRunnable = true;

	public float distance;
	List<Transform> path;
	public Transform pathGroup;
	public int curentObj;

	public Vector3 centerofMass1;

	Vector3 MyOldPosition;
	Quaternion MyOldRotation;

	float ResetTime = 10;
	public bool Reset = true;
	Vector3 MyLastPosition;

	int StartWaypoint;

	void Start () 
	{
		MyOldPosition=transform.position;
		MyOldRotation=transform.rotation;

		 MyCarRB.centerOfMass=centerofMass1;
		GetPath ();

		MyLastPosition = transform.position;
		StartCoroutine ("AccidentCheck");
		// This captures the index set in the inspector, so ResetMe restarts from that waypoint and
		// not from index 0.
		StartWaypoint = curentObj;
	}

	void Update () 
	{
		if (IsRunnable) {
			GetSteer ();
			RunJeep ();
		}
	}

	void GetPath()
	{
		// GetComponentsInChildren also returns pathGroup's own transform, so path[0] is the group
		// object itself and the loop passes through it.
		Transform[] pathWay = pathGroup.GetComponentsInChildren<Transform> ();
		path = new List<Transform> ();

		for (int i = 0; i < pathWay.Length; i++) {
			if (pathWay [i] != transform) 
			{
				path.Add (pathWay [i]);
			}
		}
	}

	void GetSteer()
	{
		// The waypoint's height is replaced by the car's height, so steering depends only on the
		// ground-plane offset. With a waypoint 3 units right and 4 ahead, x/magnitude is 3/5 and
		// the steer angle is 50 × 0.6 = 30 degrees.
		Vector3 RelativeLocation = transform.InverseTransformPoint (new Vector3 (path [curentObj].position.x, transform.position.y, path [curentObj].position.z));
		float newsteer = (maxsteer * (RelativeLocation.x / RelativeLocation.magnitude));
			FrontLeftWheel.steerAngle = newsteer;
			FrontRightWheel.steerAngle = newsteer;

		if (RelativeLocation.magnitude <= distance)
		{
			curentObj++;
		}

		if (curentObj >= path.Count) 
		{
			curentObj = 0;
		}
		// This distance was measured to the waypoint before the index advanced. Within 5 units the
		// cap drops to TurnSpeed (6 by default); otherwise it is MaxSpeed (25).
		if (RelativeLocation.magnitude <= 5) 
		{
			topSpeed = TurnSpeed;
		}
		else 
		{
			topSpeed = MaxSpeed;
		}

	}

	void RunJeep()
	{
		// Multiplying by 3.6 turns m/s into km/h, so topSpeed is compared in km/h.
		speed = GetComponent<Rigidbody> ().velocity.magnitude * 3.6f;

		if (speed <= topSpeed) 
		{
			RearLeftWheel.motorTorque = maxTroque;
			RearRightWheel.motorTorque = maxTroque;



			RearLeftWheel.brakeTorque = 0;
			RearRightWheel.brakeTorque = 0;
			FrontLeftWheel.brakeTorque = 0;
			FrontRightWheel.brakeTorque = 0;

		} 
		else
		{
			// Above the cap, only the rear brakes are set, to decellarationSpeed (100). The front
			// brakes keep whatever value they last had.
			RearLeftWheel.motorTorque = -1;
			RearRightWheel.motorTorque = -1;

			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque = decellarationSpeed;

		}
	}

	public void ResetMe()
	{
		// When Reset is false, this method changes nothing.
		if (Reset) {
			transform.position = MyOldPosition;
			transform.rotation = MyOldRotation;

			curentObj = StartWaypoint;
			IsRunnable = true;
		}
	}

	IEnumerator AccidentCheck()
	{
		while (true) 
		{
			yield return new WaitForSeconds (ResetTime);
			// Rounding to two decimals means moving less than about 0.005 units in x and z during
			// ResetTime counts as stuck. Height is ignored.
			double x = Math.Round (this.transform.position.x, 2);
			double z = Math.Round (this.transform.position.z, 2);
			double lastX = Math.Round (MyLastPosition.x, 2);
			double lastZ = Math.Round (MyLastPosition.z, 2);

			if (lastX == x && lastZ == z) {
				ResetMe ();
			}
			MyLastPosition = this.transform.position;
		}
	}

	public void BreakCar()
	{
		// RunJeep sets the brakes back to 0 whenever the car is under its cap, so these 30000
		// values only last while IsRunnable is false.
		RearLeftWheel.brakeTorque = 30000;
		RearRightWheel.brakeTorque = 30000;
		FrontLeftWheel.brakeTorque = 30000;
		FrontRightWheel.brakeTorque = 30000;
	}
}
