/*
 * Repairs the car: it replays Take 001, reactivates every object in Wings, sets DriveMe's
 * IsMainFan to false and IsFan to true, clears Check on each child Fan, and finally calls
 * ResetPlaneImage.
 */
using UnityEngine;

public class CarDamage2 : MonoBehaviour
{
	public GameObject[] Wings;


	public void RepairCAR()
	{
			GetComponent<Animation>()["Take 001"].speed = 1f;
			GetComponent<Animation>().Play("Take 001");

			foreach(GameObject obj in Wings)
			{
				obj.SetActive(true);
			}
			GetComponent<DriveMe>().IsMainFan = false;
			GetComponent<DriveMe>().IsFan = true;
			Fan[] fan = GetComponentsInChildren<Fan>();
				for (int i = 0; i < fan.Length; i++) 
				{
					fan [i].Check = 0;
				}
				GetComponent<DriveMe> ().ResetPlaneImage ();
	}

}
