using UnityEngine;

/// <summary>
/// Moves the main camera back from the free-view camera to its place.
/// </summary>
public class CameraTransition : MonoBehaviour
{
	public void MoveBackFreeView(RotateAround freeViewCamera, Transform cameraOriginTransform)
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
