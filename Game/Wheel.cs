/*
 * Wraps a WheelCollider so callers set drive torque and steering angle, mirroring steering onto
 * the child "Tire" found in Start.
 */
using UnityEngine;

[RequireComponent(typeof(WheelCollider))]
public class Wheel : MonoBehaviour
{
    [SerializeField]
    private Transform tire;
    /// <summary>
    /// Cached WheelCollider
    /// </summary>
    private WheelCollider wc;

    private void Start()
    {
        wc = GetComponent<WheelCollider>();
        tire = transform.FindChild("Tire");
    }

    public void Move(float value)
    {
        wc.motorTorque = value;
    }

    /// <summary>
    /// Turn the front wheels
    /// </summary>
    /// <param name="value">Angle</param>
    public void Turn(float value)
    {
        wc.steerAngle = value;
        // The steer angle becomes the tire's local X rotation.
        tire.localEulerAngles = new Vector3(wc.steerAngle, 0, 0);
    }

}
