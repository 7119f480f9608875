/*
 * Holds a car's CarInfo together with a camera Transform and has no behaviour of its own.
 */
using UnityEngine;

public class StoreCar : MonoBehaviour
{

    public CarInfo carInfo;
    public Transform cameraTransform;
}
