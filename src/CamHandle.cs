using UnityEngine;

/// <summary>
/// Chase camera for the car picked by selectedCar; every other car in UserCar is disabled.
/// </summary>
public class CamHandle : MonoBehaviour {

	public GameObject[] UserCar;
	public float distance = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 1.0f;
	public float heightDamping = 2.0f;
	float zoomRacio = 0.5f;
	float DefaultFOV = 60;
	Vector3 rotationVector;
	int camint = 0;int k;
	void Start () 
	{
		// Used as an index into UserCar, so it must be below UserCar.Length.
		k = PlayerPrefs.GetInt("selectedCar");
		if (k == 2 || k == 5||k==6)
		{
			height = 1.8f;
			distance = 4.3f;
		} 
		else if (k == 0 || k == 1 || k == 3||k==4)
		{
			height = 1.8f;
			distance = 3.5f;
		}
		for (int i = 0; i < UserCar.Length; i++) {
			UserCar [i].SetActive (false);
		}
		UserCar[k].SetActive(true);
		transform.position = UserCar [k].transform.position;
		transform.rotation = UserCar [k].transform.rotation;
	}

	/// <summary>
	/// Runs after the cars move, so the camera follows this frame's position.
	/// </summary>
	void LateUpdate () 
	{
		float wantedSteerangle = rotationVector.y;
		float wantedHeight = UserCar[k].transform.position.y + height;

		float currentSteerAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;


		// Only yaw and height are smoothed; the horizontal position snaps to distance behind the
		// car each frame.
		currentSteerAngle = Mathf.LerpAngle (currentSteerAngle, wantedSteerangle, rotationDamping * Time.deltaTime);

		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentSteerAngle, 0);

		transform.position = UserCar[k].transform.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		// The car stays centred even while yaw and height are still catching up.
		transform.LookAt (UserCar[k].transform);
	}
	void FixedUpdate()
	{
		Vector3 localvelocity = UserCar[k].transform.InverseTransformDirection(UserCar[k].GetComponent<Rigidbody>().velocity);
		// Backing up faster than 0.3 m/s swings the camera target 140 degrees round.
		if (localvelocity.z < -0.3) 
		{
			rotationVector.y = UserCar [k].transform.eulerAngles.y + 140;
		}
		else 
		{
			rotationVector.y = UserCar[k].transform.eulerAngles.y;
		}
		float MyCarSpeed = this.UserCar[k].GetComponent<Rigidbody>().velocity.magnitude;
		// Widens with speed, e.g. 20 m/s gives 60 + 10 = 70 degrees.
		GetComponent<Camera> ().fieldOfView = DefaultFOV + MyCarSpeed * zoomRacio;

	}

	/// <summary>
	/// Each click moves to the next of three height and distance presets for the car group,
	/// wrapping back to the first.
	/// </summary>
	public void CamClick()
	{
		int selected = PlayerPrefs.GetInt ("selectedCar");
		if (selected == 0  || selected == 1||  selected == 3||selected==4) 
		{
			if (camint == 0) 
			{
				height = 1.5f;
				distance = 3.3f;
				camint = 1;
			} 
			else if (camint == 1) 
			{
				height = 1.2f;
				distance = 3f;
				camint = 2;
			} 
			else if (camint == 2) 
			{
				height = 1.8f;
				distance = 3.5f;
				camint = 0;
			
			}
		}
		else if (selected == 2 || k == 5||k==6)
		{
			if (camint == 0) 
			{
				height = 1.8f;
				distance = 4.3f;
				camint = 1;
			} 
			else if (camint == 1) 
			{
				height = 2f;
				distance = 5f;
				camint = 2;
			} 
			else if (camint == 2) 
			{
				height = 2.5f;
				distance = 4.5f;
				camint = 0;

			}
		}
	}

}
