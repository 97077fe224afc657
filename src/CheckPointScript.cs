using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CheckPointScript : MonoBehaviour {

	GameObject forSound;
	BGSound BGS;

	void Start()
	{
		// Looked up once; BGS stays null when no object named forSound exists.
		forSound = GameObject.Find ("forSound");
		if (forSound) {
			BGS =	forSound.GetComponent<BGSound> ();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		// Only objects tagged UserCar hide the checkpoint.
		if (other.gameObject.tag == "UserCar") {
			this.gameObject.SetActive (false);
			// Hiding this object would stop its own coroutine, so the sound object runs the respawn.
			if (BGS) {
				BGS.StartCoroutine (Respawn ());
			}
		}
	}

	IEnumerator Respawn()
	{
		yield return new WaitForSeconds (10);
		this.gameObject.SetActive (true);
	}
}
