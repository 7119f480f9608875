/*
 * Passes button presses and the steering wheel to a MobileInput on the same object. Each public
 * press or release handler calls a private setter with a fixed value. The setter clamps gas, brake
 * and handbrake to [0, 1] and steering to [-1, 1], and forwards the value only while inputsEnabled
 * is true and a MobileInput is found.
 */
using UnityEngine;

public class DriveInput : MonoBehaviour
{
	public bool inputsEnabled = true;
	private MobileInput _currentMobileInput;

	/// <summary>
	/// The lookup result is cached; while no MobileInput exists, every access calls GetComponent
	/// again and returns null.
	/// </summary>
	public MobileInput currentMobileInput {
		get {
			if (_currentMobileInput == null) {
				_currentMobileInput = GetComponent<MobileInput>();
			}
			return _currentMobileInput;
		}
	}

	/// <summary>
	/// Sends zero on all four channels. While inputs are disabled every call is skipped, so the
	/// values already sent stay in place.
	/// </summary>
	public void ResetAllTouchInput(){
		Brake(0f);
		Gas (0f);
		SetDir(0f);
		Handbrake (0f);
	}

	public void ResetVelocities () {
		Rigidbody rigidBody = GetComponent<Rigidbody>();
		rigidBody.velocity = Vector3.zero;
		rigidBody.angularVelocity = Vector3.zero;
	}

	public void EnableInputs(bool enable){
		inputsEnabled = enable;
	}

	public void ResetCar(){
	}

	void Gas(float gas){
		if (inputsEnabled) {
			float clampedGas = Mathf.Clamp (gas, 0f, 1f);
			if (currentMobileInput != null) {
				currentMobileInput.SetAccel(clampedGas);
			}
		}
	}

	void Handbrake(float eBrake){
		if (inputsEnabled) {
			float handbrk = Mathf.Clamp (eBrake, 0.0f, 1.0f);
			if (currentMobileInput != null) {
				currentMobileInput.SetEbrake(handbrk);
			}
		}
	}

	void SetDir(float steer){
		if (inputsEnabled) {
			float turn = Mathf.Clamp (steer, -1f, 1f);
			if (currentMobileInput != null) {
				currentMobileInput.SetSteer(turn);
			}
		}
	}

	void Brake(float brake){
		if (inputsEnabled) {
			float clampedBrake = Mathf.Clamp (brake, 0f, 1f);
			if (currentMobileInput != null) {
				currentMobileInput.SetBrake (clampedBrake);
			}
		}
	}

	/// BUTTONS ///
	public void GasButtonPress(){
		Gas (1f);
	}

	public void GasButtonRelease(){
		Gas (0f);
	}

	public void BrakeButtonPress(){
		Brake (1f);
	}

	public void BrakeButtonRelease(){
		Brake (0f);
	}

	public void HandBrakeButtonPress(){
		Handbrake (1f);
	}

	public void HandBrakeButtonRelease(){
		Handbrake (0f);
	}

	/// <summary>
	/// Left sends -1 and right sends +1; releasing either sends 0, which also cancels the other
	/// direction.
	/// </summary>
	public void DirLeftButtonPress(){
		SetDir (-1f);
	}

	public void DirLeftButtonRelease(){
		SetDir (0f);
	}

	public void DirRightButtonPress(){
		SetDir (1f);
	}

	public void DirRightButtonRelease(){
		SetDir (0f);
	}

	/// <summary>
	/// Clamps here and again in SetDir, so wheel values outside [-1, 1] reach MobileInput as -1 or
	/// 1.
	/// </summary>
	public void OnSteeringWheelChangeRotation(float steer){
		float steerValue = Mathf.Clamp (steer, -1f, 1f);
		SetDir (steerValue);
	}
}
