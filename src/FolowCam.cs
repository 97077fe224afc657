/*
 * Follows car in LateUpdate, after it has moved: position eases toward an offset turned with the
 * car, then rotation eases to look at it.
 */
using UnityEngine;

public class FolowCam : MonoBehaviour
{
    public Transform car;
    public Vector3 distance;
    public float positiondamping;
    public float rotationdamping;
    void Start()
    {

    }
    void Update()
    {

    }
    void LateUpdate()
    {
        if (!car)
            return;


        // distance is in car space, so the camera stays on the same side as the car turns.
        Vector3 wantedposition = car.position + car.rotation * distance;
        Vector3 cameraposition = Vector3.Lerp(transform.position, wantedposition, positiondamping * Time.deltaTime);
        transform.position = cameraposition;

        Quaternion wantedrotation = Quaternion.LookRotation(car.position - transform.position, car.up);
        transform.rotation = Quaternion.Slerp(transform.rotation, wantedrotation, Time.deltaTime * rotationdamping);

    }
}
