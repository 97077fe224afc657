/*
 * Moves the object forward along its own axis at 7 units per second and plays the Take 001 clip.
 * Colliding with an object named END sends it back to the position saved in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AIFLY : MonoBehaviour {

	public float currentsteer;
	public float speed;
	public Vector3 Center;
	public Vector3 StartPosition;

	public float topSpeed = 50f;
	public float brakeTorque = 1500;
	public float maxTroque=500;
	public float decellarationSpeed = 200f;

	void Start () {
		StartPosition = transform.position;
		GetComponent<Animation> () ["Take 001"].speed = 1f;
		GetComponent<Animation> ().Play ("Take 001");
	}

	void Update()
	{
		transform.Translate (Vector3.forward*Time.deltaTime*7);
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.name == "END") {
			transform.position=StartPosition;
		}
	}
}
