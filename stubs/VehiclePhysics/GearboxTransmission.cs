// Stand-in for the vehicle-physics package's GearboxTransmission and Gear: holds the gears; the current gear follows the vehicle's speed (no shifting is simulated).
using System;
using UnityEngine;

[Serializable]
public class Gear
{
    public float ratio;
}

public class GearboxTransmission : Transmission
{
    /// <summary>Reverse gears (negative ratio) first, then neutral (ratio 0), then the forward gears.</summary>
    public Gear[] gears;

    VehicleParent vp;

    /// <summary>
    /// Index into gears: reverse while rolling backwards, neutral while standing, otherwise the
    /// forward gear of the band (forward speed / topSpeed) falls in.
    /// </summary>
    public int currentGear
    {
        get
        {
            int neutral = NeutralIndex();
            VehicleParent vehicle = Vehicle();
            if (!vehicle || vehicle.topSpeed <= 0)
            {
                return neutral;
            }
            float speed = vehicle.localVelocity.z;
            if (speed < -0.5f)
            {
                return Mathf.Max(neutral - 1, 0);
            }
            int forward = ForwardGearCount();
            if (speed < 0.5f || forward == 0)
            {
                return neutral;
            }
            float band = Mathf.Clamp01(speed / vehicle.topSpeed) * forward;
            return neutral + 1 + Mathf.Min(Mathf.FloorToInt(band), forward - 1);
        }
    }

    internal int ForwardGearCount()
    {
        return gears == null ? 0 : Mathf.Max(gears.Length - NeutralIndex() - 1, 0);
    }

    int NeutralIndex()
    {
        int reverse = 0;
        if (gears != null)
        {
            foreach (Gear gear in gears)
            {
                if (gear.ratio < 0)
                {
                    reverse++;
                }
            }
        }
        return reverse;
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
