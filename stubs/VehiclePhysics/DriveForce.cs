// Stand-in for the vehicle-physics package's DriveForce: a link of the drive chain (engine, transmission, suspension); holds nothing.
using UnityEngine;

public class DriveForce : MonoBehaviour
{
}
