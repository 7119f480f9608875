/*
 * Keeps a tracker transform on a target's position every physics step and yaws it in proportion to
 * the target rigidbody's spin about Y. Start resets this object, the tracker and the pivot to a
 * fixed layout. FixedUpdate then snaps the tracker to the target before setting its yaw.
 */
using UnityEngine;

[AddComponentMenu("WelreNor/Legacy (Not Recommended)/) Camera/Axes Camera Smooth Follow")]
public class AxesCameraSmoothFollow : MonoBehaviour 
{

	//=====================================	
	// Public Variables
	//=====================================
	
	public Rigidbody targetRigidBody;
	public Transform trackerTarget;
	public Transform tracker;
	public Transform pivot;
		
	#region The new variables implementations
	
	// TRACKER MOVEMENT SETTINGS	
	[Header("TRACKER MOVEMENT")]
	public float maxAngleDisplacement = 40.0f;
	/// <summary>
	/// Spin about Y, in radians per second as the rigidbody reports it, at which the tracker
	/// reaches full maxAngleDisplacement; faster spins are clamped.
	/// </summary>
	public float maxAngularVelocity = 60.0f;
	
	// PIVOT MOVEMENT SETTINGS
	[Header("PIVOT MOVEMENT")]
	public float cameraHeight = -2.0f;
	public float cameraDistance = -6.0f;

	#endregion
	
	//=====================================	
	// Private Memeber Data
	//=====================================
	
	// SMOOTHING MOVEMENT DATA
	private Vector3 m_smoothLastPos;
	private Vector3 m_smoothVelocity;
	
	//=====================================	
	// MonoBehaviour Functions
	//=====================================

	void Start () 
	{	
		Initialize();
	}
		
	void FixedUpdate () 
	{	
		RepositionTracker();
		DoSmoothFollow();
	}
	
	//=====================================	
	// Private Functions
	//=====================================
	
	void Initialize () 
	{
		ResetSmoothFollow();
	}
	
	void ResetSmoothFollow () 
	{
		transform.localPosition = Vector3.zero;
		transform.localEulerAngles = Vector3.zero;
	
		tracker.position = trackerTarget.position;
		tracker.localEulerAngles = Vector3.zero;

		// With the defaults -2 and -6, a tracker at local (0,0,0) puts the pivot at (0,-2,-6).
		pivot.localPosition = new Vector3( tracker.localPosition.x,
	                              tracker.localPosition.y + cameraHeight,
		                          tracker.localPosition.z + cameraDistance );

		pivot.localEulerAngles = Vector3.zero;
	}
	
	void RepositionTracker () 
	{
		tracker.position = trackerTarget.position;
	}
		
	void DoSmoothFollow () 
	{
		// InverseLerp clamps to 0..1: with maxAngularVelocity 60, a spin of 0 gives 0.5 and 30
		// gives 0.75, which Lerp maps to 20 degrees when maxAngleDisplacement is 40.
		float angularVelFactor = Mathf.InverseLerp( -maxAngularVelocity, maxAngularVelocity, targetRigidBody.angularVelocity.y );
		
		float trackerYAngle = Mathf.Lerp( -maxAngleDisplacement, maxAngleDisplacement, angularVelFactor );
		
		Vector3 localAngles = tracker.localEulerAngles;
		// Roll is forced to zero and pitch is kept, so only the yaw follows the spin.
		tracker.localEulerAngles = new Vector3( localAngles.x, trackerYAngle, 0f );
	}
}
