// Stand-in for the vehicle-physics package's Wheel: its radius, whether it touches the ground (the host sets it), and its local velocity from the vehicle's rigidbody.
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public float tireRadius = 0.3f;
    public bool grounded = true;

    VehicleParent vp;

    /// <summary>The vehicle's velocity in this wheel's space (no spin or slip is simulated).</summary>
    public Vector3 localVel
    {
        get
        {
            if (!vp)
            {
                vp = GetComponentInParent<VehicleParent>();
            }
            return vp && vp.rb ? transform.InverseTransformDirection(vp.rb.velocity) : Vector3.zero;
        }
    }
}
