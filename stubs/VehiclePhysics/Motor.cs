// Stand-in for the vehicle-physics package's Motor: the base of engines, with the drive it feeds.
using UnityEngine;

public abstract class Motor : MonoBehaviour
{
    public DriveForce targetDrive;
}
