/*
 * Lowers the follow camera's height by cameraHeightChange whenever any collider enters this
 * trigger and raises it by the same amount when it leaves.
 */
using UnityEngine;

[AddComponentMenu("WelreNor/Legacy (Not Recommended)/) Environment/Axes Camera Collision Detection")]
public class AxesCameraCollisionDetection : MonoBehaviour 
{
	public VehicleAxesCameraController cameraController;
	public float cameraHeightChange = 1.0f;
	void OnTriggerEnter(Collider col) {
		Debug.Log("OH MY A CAMERA TRIGGER!!!");
		
		// Enter and exit are paired, so the height returns once every overlap ends.
		cameraController.smoothFollowSettings.height -= cameraHeightChange;
	}
	
	void OnTriggerExit(Collider col) {
		Debug.Log("OH MY A CAMERA TRIGGER!!!");
		
		cameraController.smoothFollowSettings.height += cameraHeightChange;
	}
}
