// Stand-in for the vehicle-physics package's MobileInput: stores the touch controls' values.
using UnityEngine;

public class MobileInput : MonoBehaviour
{
    public float accel;
    public float brake;
    public float steer;
    public float ebrake;
    public bool boost;

    public void SetAccel(float f)
    {
        accel = f;
    }

    public void SetBrake(float f)
    {
        brake = f;
    }

    public void SetSteer(float f)
    {
        steer = f;
    }

    public void SetEbrake(float f)
    {
        ebrake = f;
    }

    public void ResetInput()
    {
        accel = 0f;
        brake = 0f;
        steer = 0f;
        ebrake = 0f;
        boost = false;
    }
}
