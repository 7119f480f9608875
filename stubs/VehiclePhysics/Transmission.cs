// Stand-in for the vehicle-physics package's Transmission: the base of transmissions, with the drives it feeds.
using UnityEngine;

public abstract class Transmission : MonoBehaviour
{
    public DriveForce[] outputDrives;
}
