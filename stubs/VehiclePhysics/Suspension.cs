// Stand-in for the vehicle-physics package's Suspension: holds the wheel it carries.
using UnityEngine;

public class Suspension : MonoBehaviour
{
    public Wheel wheel;
}
