// Stand-in for the vehicle-physics package's VehicleParent: stores the inputs; speed comes from the rigidbody's velocity that the host sets.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    Rigidbody _rb;
    Motor _engine;
    Wheel[] _wheels;

    public float topSpeed;

    public float accelInput;
    public float brakeInput;
    public float steerInput;
    public float ebrakeInput;
    public bool boostButton;
    public float yawInput;

    /// <summary>The Rigidbody on this object, found on first read.</summary>
    public Rigidbody rb
    {
        get
        {
            if (!_rb)
            {
                _rb = GetComponent<Rigidbody>();
            }
            return _rb;
        }
        set { _rb = value; }
    }

    /// <summary>The Motor on this object or its children, found on first read.</summary>
    public Motor engine
    {
        get
        {
            if (!_engine)
            {
                _engine = GetComponentInChildren<Motor>();
            }
            return _engine;
        }
        set { _engine = value; }
    }

    /// <summary>The Wheels under this object, gathered on first read.</summary>
    public Wheel[] wheels
    {
        get
        {
            if (_wheels == null || _wheels.Length == 0)
            {
                _wheels = GetComponentsInChildren<Wheel>();
            }
            return _wheels;
        }
        set { _wheels = value; }
    }

    public float velMag
    {
        get { return rb ? rb.velocity.magnitude : 0f; }
    }

    public Vector3 localVelocity
    {
        get { return rb ? transform.InverseTransformDirection(rb.velocity) : Vector3.zero; }
    }

    /// <summary>The accelerator's value while accelerator and brake are both pressed, otherwise 0.</summary>
    public float burnout
    {
        get { return accelInput > 0 && brakeInput > 0 ? accelInput : 0f; }
    }

    public void SetAccel(float f)
    {
        accelInput = f;
    }

    public void SetBrake(float f)
    {
        brakeInput = f;
    }

    public void SetSteer(float f)
    {
        steerInput = f;
    }

    public void SetEbrake(float f)
    {
        ebrakeInput = f;
    }

    public void SetBoost(bool b)
    {
        boostButton = b;
    }

    public void SetYaw(float f)
    {
        yawInput = f;
    }

    public void ResetInputs()
    {
        accelInput = 0f;
        brakeInput = 0f;
        steerInput = 0f;
        ebrakeInput = 0f;
        boostButton = false;
        yawInput = 0f;
    }
}
