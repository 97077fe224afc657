/*
 * Walks a pedestrian around a loop of waypoints until a UserCar-tagged object enters its trigger.
 * The hit stops the walk, plays the death clip and the girl's voice on the forSound object, and
 * starts AccidentCheck. Once the body has stayed still between two checks, ResetMe returns it to
 * its spawn pose and waypoint 0, restarts the walk and re-arms the trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterWalkinggirl : MonoBehaviour {

	public float distance;
	List<Transform> path;
	public Transform pathGroup;
	public int curentObj;
	Vector3 MyLastPosition;
	Vector3 MyStartPosition;
	Quaternion MyStartRotation;
	public float speed = 2f;
	bool death;
	public bool Walk = true;
	float ResetTime = 10;
	bool Reset = true;

	void Start () 
	{
		GetPath ();
		MyStartPosition = transform.position;
		MyStartRotation = transform.rotation;

		MyLastPosition = transform.position;
	}

	void GetPath()
	{
		// GetComponentsInChildren includes pathGroup's own transform, so waypoint 0 is the group
		// itself.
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
		float distanceToTarget = Vector3.Distance (transform.position, path [curentObj].position);
		if (distanceToTarget < distance)
		{
			curentObj++;
		}

		if (curentObj >= path.Count) 
		{
			curentObj = 0;
		}
	}

	void Update()
	{
		if (Walk) {
			GetSteer ();
			// Facing the waypoint includes its height, so the forward Translate heads straight at
			// it, climbing or dropping as needed.
			transform.LookAt (path [curentObj]);
			transform.Translate (Vector3.forward * Time.deltaTime * speed);
		}
	}

	public void ResetMe()
	{
		transform.position = MyStartPosition;
		transform.rotation = MyStartRotation;
		curentObj = 0;
		GetComponent<Animation> ().Play ("walk");
		GetComponent<Animation> ().Stop ("death");
		Walk = true;
		Reset = true;
		// The check of this hit is done; the next hit starts its own.
		StopCoroutine ("AccidentCheck");
	}


	IEnumerator AccidentCheck()
	{
		while (true) 
		{
			yield return new WaitForSeconds (ResetTime);
			// Start and this line are the only places MyLastPosition is set. The first check after
			// a hit away from the spawn point therefore compares against the spawn point, and the
			// reset usually follows on the second check, about 20 seconds later.
			if (MyLastPosition == this.transform.position) {
				ResetMe ();
			}
			MyLastPosition = this.transform.position;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Until ResetMe sets Reset again, later contacts are ignored and do not restart the
		// coroutine or replay the death.
		if (Reset) {
			if (other.gameObject.tag == "UserCar") {
				Walk = false;
				death = true;
				StartCoroutine ("AccidentCheck");
				GetComponent<Animation> ().Stop ("C1");
				GetComponent<Animation> ().Play ("death");
				// The sound object is found by name on each hit. If it is missing, or lacks
				// BGSound, no voice plays.
				GameObject forSound = GameObject.Find ("forSound");
				if (forSound) {
					BGSound BGS = forSound.GetComponent<BGSound> ();
					if (BGS) {
						BGS.CharacteGirlON ();
					}
				}
				Reset = false;
			}
		}
	}
}
