using System;
using UnityEngine;

/// <summary>
/// The car's exterior camera: follows target smoothly, or holds still in fixed mode.
/// </summary>
public class VehicleAxesCameraController : MonoBehaviour
{
	public enum CamModes
	{
		third
	}

	[Serializable]
	public class SmoothFollowSettings
	{
		public float height = 2f;

		public float distance = 6f;

		/// <summary>
		/// How fast the camera closes on its place behind the target, per second.
		/// </summary>
		public float damping = 5f;
	}

	public CamModes mode;

	public Transform target;

	public SmoothFollowSettings smoothFollowSettings;

	private bool fixedMode;

	/// <summary>
	/// In fixed mode the camera keeps its own place, riding on whatever it is parented to.
	/// </summary>
	void LateUpdate()
	{
		if (fixedMode || target == null)
		{
			return;
		}

		Vector3 wantedPosition = target.position - target.forward * smoothFollowSettings.distance + Vector3.up * smoothFollowSettings.height;
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Mathf.Clamp01(Time.deltaTime * smoothFollowSettings.damping));
		transform.LookAt(target);
	}

	public void EnterFixedMode()
	{
		fixedMode = true;
	}

	public void ExitFixedMode()
	{
		fixedMode = false;
	}

	public void ActiveCamera(bool active)
	{
		GetComponent<Camera>().enabled = active;
	}
}
