/*
 * Keeps a wheel mesh in step with its WheelCollider each frame: a downward raycast seats the wheel
 * on the ground, or hangs it at full suspension travel, then steer angle and accumulated spin turn
 * it.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

[System.Serializable]
public class CarWheel : MonoBehaviour
{

    public WheelCollider CorrespondingCollider; // drag the appropriate WheelCollider in the Inspector here

    private float RotationValue;

    void Update()
    {
        RaycastHit hit;
        Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

        if (Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
        {
            // Raised by the radius so the wheel's edge, not its centre, rests on the hit point.
            transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
        }
        else
        {
            transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
        }

        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);

        // rpm times 6 gives degrees per second; at 100 rpm with a 0.02 s frame this adds 12
        // degrees.
        RotationValue += CorrespondingCollider.rpm * (360 / 60) * Time.deltaTime;


       WheelHit ground; 
        CorrespondingCollider.GetGroundHit(out ground);

     

    }


}
