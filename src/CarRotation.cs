/*
 * Spins the object about its own up axis at rotationDegreesAmount degrees per second while rotate1
 * is true. Start sets the time scale to 1, which the deltaTime-based spin needs in order to move.
 */
using UnityEngine;

public class CarRotation : MonoBehaviour
{
	public float rotationDegreesPerSecond = 10f;
	public float rotationDegreesAmount = 20f;
	float totalRotation = 10f;
	float degreesPerSecond = 20f;

	public bool rotate1 = true;


	void Start()
	{
		Time.timeScale = 1f;

	}
	void Update () 
	{
		if (rotate1) 
		{
			Spin ();
		}
	}

	void Spin()
	{
		// The turn rate comes from rotationDegreesAmount (20), not from rotationDegreesPerSecond.
		// totalRotation only accumulates.
		transform.RotateAround (transform.position, transform.up, Time.deltaTime * rotationDegreesAmount);
		totalRotation += Time.deltaTime * degreesPerSecond;
	}
 

}
