/*
 * Breaks a fan once when DriveMe reports a hit; Check blocks repeats, Imain 1 flags the main fan,
 * and a wing copy lasts five seconds.
 */
using UnityEngine;

public class Fan : MonoBehaviour
{
    public DriveMe DM;
    public int Imain;
    public int Check;
    public GameObject Wings;

    public void ItsMe()
    {
        if (Check == 0) {
            Check = 1;
            if (Imain == 1)
            {
                DM.IsMainFan = true;
            }
            GameObject fallingWing = Instantiate(Wings, transform.position, transform.rotation) as GameObject;
            Destroy(fallingWing, 5f);
            gameObject.SetActive(false);
        }
    }
}
