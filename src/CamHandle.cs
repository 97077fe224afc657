/*
 * A chase camera for one car, chosen by the saved selectedCar index. Start shows only that entry
 * of UserCar, sets height and distance for its group, and snaps the camera onto it. FixedUpdate
 * picks the target yaw, turning it 140 degrees while the car reverses, and widens the field of
 * view with speed. LateUpdate damps yaw and height toward those targets, then places the camera
 * behind the car, looking at it. CamClick cycles through three height and distance presets.
 */
using UnityEngine;

public class CamHandle : MonoBehaviour {

	public GameObject[] UserCar;
	public float distance = 6.4f;
	public float height = 1.4f;
	public float rotationDamping = 1.0f;
	public float heightDamping = 2.0f;
	float zoomRatio = 0.5f;
	float DefaultFOV = 60;
	Vector3 rotationVector;
	int camPreset = 0;int selectedCar;
	void Start () 
	{
		selectedCar = PlayerPrefs.GetInt("selectedCar");
		// Ids 2, 5 and 6 get a farther camera, and ids 0, 1, 3 and 4 a closer one. Any other id
		// keeps the defaults of 6.4 and 1.4. The index must lie within UserCar.
		if (selectedCar == 2 || selectedCar == 5||selectedCar==6)
		{
			height = 1.8f;
			distance = 4.3f;
		} 
		else if (selectedCar == 0 || selectedCar == 1 || selectedCar == 3||selectedCar==4)
		{
			height = 1.8f;
			distance = 3.5f;
		}
		for (int i = 0; i < UserCar.Length; i++) {
			UserCar [i].SetActive (false);
		}
		UserCar[selectedCar].SetActive(true);
		transform.position = UserCar [selectedCar].transform.position;
		transform.rotation = UserCar [selectedCar].transform.rotation;
	}

	void LateUpdate () 
	{
		float wantedSteerangle = rotationVector.y;
		float wantedHeight = UserCar[selectedCar].transform.position.y + height;

		float currentSteerAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;


		// The blend factor is damping × deltaTime. At 60 frames per second with damping 1.0, this
		// closes about 1.7% of the gap each frame.
		currentSteerAngle = Mathf.LerpAngle (currentSteerAngle, wantedSteerangle, rotationDamping * Time.deltaTime);

		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentSteerAngle, 0);

		transform.position = UserCar[selectedCar].transform.position;
		// The camera sits distance units behind the car along the damped yaw. Its height is then
		// replaced by the damped height, not the car's own.
		transform.position -= currentRotation * Vector3.forward * distance;

		transform.position = new Vector3 (transform.position.x,currentHeight,transform.position.z);
		transform.LookAt (UserCar[selectedCar].transform);
	}
	void FixedUpdate()
	{
		Vector3 localvelocity = UserCar[selectedCar].transform.InverseTransformDirection(UserCar[selectedCar].GetComponent<Rigidbody>().velocity);
		// A local forward velocity below -0.3 m/s means the car is reversing.
		if (localvelocity.z < -0.3) 
		{
			rotationVector.y = UserCar [selectedCar].transform.eulerAngles.y + 140;
		}
		else 
		{
			rotationVector.y = UserCar[selectedCar].transform.eulerAngles.y;
		}
		float MyCarSpeed = this.UserCar[selectedCar].GetComponent<Rigidbody>().velocity.magnitude;
		// At 20 m/s the field of view is 60 + 20 × 0.5 = 70 degrees.
		GetComponent<Camera> ().fieldOfView = DefaultFOV + MyCarSpeed * zoomRatio;

	}

	public void CamClick()
	{
		int selected = PlayerPrefs.GetInt ("selectedCar");
		// Each group cycles camPreset 0 → 1 → 2 → 0, and each click applies the values for the
		// step it moves to.
		if (selected == 0  || selected == 1||  selected == 3||selected==4) 
		{
			if (camPreset == 0) 
			{
				height = 1.5f;
				distance = 3.3f;
				camPreset = 1;
			} 
			else if (camPreset == 1) 
			{
				height = 1.2f;
				distance = 3f;
				camPreset = 2;
			} 
			else if (camPreset == 2) 
			{
				height = 1.8f;
				distance = 3.5f;
				camPreset = 0;
			
			}
		}
		else if (selected == 2 || selectedCar == 5||selectedCar==6)
		{
			if (camPreset == 0) 
			{
				height = 1.8f;
				distance = 4.3f;
				camPreset = 1;
			} 
			else if (camPreset == 1) 
			{
				height = 2f;
				distance = 5f;
				camPreset = 2;
			} 
			else if (camPreset == 2) 
			{
				height = 2.5f;
				distance = 4.5f;
				camPreset = 0;

			}
		}
	}

}
