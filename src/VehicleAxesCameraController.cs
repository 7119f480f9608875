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
		public float height;
	}

	public CamModes mode;

	public Transform target;

	public SmoothFollowSettings smoothFollowSettings;

	public void EnterFixedMode()
	{
		throw new NotImplementedException("free drive, issue 6");
	}

	public void ExitFixedMode()
	{
		throw new NotImplementedException("free drive, issue 6");
	}

	public void ActiveCamera(bool active)
	{
		throw new NotImplementedException("free drive, issue 6");
	}
}
