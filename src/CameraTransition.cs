using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the main camera back from the free-view camera to its place.
/// </summary>
public class CameraTransition : MonoBehaviour
{
	/// <summary>
	/// Seconds of real time the move back takes, so it also runs while the game is paused.
	/// </summary>
	public float duration = 0.5f;

	/// <summary>
	/// Shows the main camera again where the free-view camera is, and moves it to where
	/// cameraOriginTransform is now.
	/// </summary>
	public void MoveBackFreeView(RotateAround freeViewCamera, Transform cameraOriginTransform)
	{
		Vector3 toPosition = cameraOriginTransform.position;
		Quaternion toRotation = cameraOriginTransform.rotation;

		gameObject.SetActive(true);
		transform.position = freeViewCamera.transform.position;
		transform.rotation = freeViewCamera.transform.rotation;

		StopAllCoroutines();
		StartCoroutine(MoveBack(transform.position, transform.rotation, toPosition, toRotation));
	}

	IEnumerator MoveBack(Vector3 fromPosition, Quaternion fromRotation, Vector3 toPosition, Quaternion toRotation)
	{
		for (float elapsed = 0f; elapsed < duration; elapsed += Time.unscaledDeltaTime)
		{
			transform.position = Vector3.Lerp(fromPosition, toPosition, elapsed / duration);
			transform.rotation = Quaternion.Slerp(fromRotation, toRotation, elapsed / duration);
			yield return null;
		}

		transform.position = toPosition;
		transform.rotation = toRotation;
	}
}
