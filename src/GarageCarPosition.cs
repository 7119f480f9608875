/*
 * Holds two camera transforms for a garage car position.
 */
using UnityEngine;

public class GarageCarPosition : MonoBehaviour 
{
	public Transform cameraTransform;
	public Transform cameraTransformStart;
}
