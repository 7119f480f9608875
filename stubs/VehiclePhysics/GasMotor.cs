// Stand-in for the vehicle-physics package's GasMotor: its torque curve and drives; RPM, pitch and volume follow the vehicle's speed and accelerator (no engine is simulated).
using UnityEngine;

public class GasMotor : Motor
{
    const float MinPitch = 0.5f;
    const float MaxPitch = 1.5f;
    const float MinVolume = 0.4f;

    public AnimationCurve torqueCurve;
    public DriveForce[] outputDrives;
    public GearboxTransmission transmission;

    VehicleParent vp;

    public float engineCurrentPitch
    {
        get { return Mathf.Lerp(MinPitch, MaxPitch, CalculateVisualRPMZeroOne()); }
    }

    public float engineCurrentVolume
    {
        get { return Mathf.Lerp(MinVolume, 1f, Vehicle() ? Mathf.Abs(Vehicle().accelInput) : 0f); }
    }

    /// <summary>
    /// 0..1: the forward speed's place inside the band of the current gear (speed / topSpeed split
    /// evenly over the forward gears; one band without a gearbox). 0 without a top speed.
    /// </summary>
    public float CalculateVisualRPMZeroOne()
    {
        VehicleParent vehicle = Vehicle();
        if (!vehicle || vehicle.topSpeed <= 0)
        {
            return 0f;
        }
        int forward = transmission ? Mathf.Max(transmission.ForwardGearCount(), 1) : 1;
        float band = Mathf.Clamp01(Mathf.Abs(vehicle.localVelocity.z) / vehicle.topSpeed) * forward;
        return Mathf.Clamp01(band - Mathf.Min(Mathf.Floor(band), forward - 1));
    }

    VehicleParent Vehicle()
    {
        if (!vp)
        {
            vp = GetComponentInParent<VehicleParent>();
        }
        return vp;
    }
}
