using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The on-screen controls; shows the ones of the saved control mode and hides the others.
/// </summary>
public class playarea : MonoBehaviour {

	public Image steer;
	public Image left;
	public Image right;
	public GameObject Joystick;

	void Start()
	{
		ChooseControl ();
	}

	/// <summary>
	/// Input_Controllers, as DriveMe reads it: 1 the left and right buttons, 3 the joystick, 4 the
	/// steering wheel.
	/// </summary>
	public void ChooseControl()
	{
		int mode = PlayerPrefs.GetInt ("Input_Controllers");
		left.enabled = mode == 1;
		right.enabled = mode == 1;
		Joystick.SetActive (mode == 3);
		steer.enabled = mode == 4;
	}
}
