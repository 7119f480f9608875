/*
 * Turns a touch drag on a UI widget into a steering value. OnPress stores the widget's screen
 * centre and the starting touch angle. Each OnDrag adds the change in touch angle to a running
 * wheel angle, clamps it to plus or minus wheelAngleMax, rotates the widget and passes a value in
 * [-1, 1] to DriveInput. Once the touch is released, Update turns the wheel back toward zero at
 * speedRotateBack degrees per second, then sets isReset so the return stops.
 */
using UnityEngine;

namespace AIM {
	public class DriveInputWheel : MonoBehaviour {
		public float wheelAngleMax = 500f;
		public float speedRotateBack = 1000f;

		Camera camera;
		/// <summary>
		/// Set to -wheelAngle / wheelAngleMax: with the default maximum of 500, a wheel angle of
		/// 250 gives -0.5, so a counterclockwise turn (positive z) steers negative.
		/// </summary>
		public float wheelAngleScaledToOne;
		private UIWidget uiWidget;
		private Vector3 wheelCenter;

		private float wheelAngle = 0.0f;
		private float wheelOldAngle = 0.0f;
		private bool isReset = false;
		private bool isPressed = false;
		private DriveInput _driveInput;

		public DriveInput driveInput {
			get {
				if (_driveInput == null) {
					_driveInput = FindObjectOfType<DriveInput>();
				}
				return _driveInput;
			}
		}

		void Start(){
			uiWidget = GetComponent<UIWidget>();
			camera = UICamera.mainCamera.GetComponent<Camera>();


		}

		void Update(){
			if(!isPressed && !isReset){
				resetWheel();
			}
		}

		void OnPress(bool isPressed){
			// Recomputed on every press and release, so the centre follows the widget if it has
			// moved on screen.
			wheelCenter = camera.WorldToScreenPoint(uiWidget.worldCenter);
			log ("Widget Center: " + wheelCenter.ToString ());
			this.isPressed = isPressed;
			// Signed angle from straight up, positive counterclockwise, so a drag across the
			// vertical line through the centre keeps the turn direction.
			wheelOldAngle = Vector2.SignedAngle(Vector2.up, new Vector3 (UICamera.lastTouchPosition.x-wheelCenter.x, UICamera.lastTouchPosition.y-wheelCenter.y, 0f));

			isReset = false;
		}

		void OnDrag(Vector2 delta){
			if (isPressed) {
				doSteeringCalculations();
				doSteeringWidgetRotation();
				driveInput.OnSteeringWheelChangeRotation(wheelAngleScaledToOne);
			}
		}

		void OnDragEnd(){
			driveInput.OnSteeringWheelChangeRotation(0.0f);
		}

		void doSteeringCalculations(){
			float wheelNewAngle = Vector2.SignedAngle(Vector2.up, new Vector3 (UICamera.lastTouchPosition.x-wheelCenter.x, UICamera.lastTouchPosition.y-wheelCenter.y, 0f));

			// Within 10 pixels of the centre a small finger movement can swing the angle wildly,
			// so no angle is added there. wheelOldAngle is still updated below, so the next touch
			// farther out is measured from this point.
			if(Vector2.Distance(new Vector2(UICamera.lastTouchPosition.x, UICamera.lastTouchPosition.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10.0f){
				// DeltaAngle takes the shortest signed difference, so a move from 170 to -170
				// degrees adds 20 rather than -340.
				wheelAngle += Mathf.DeltaAngle(wheelOldAngle, wheelNewAngle);
			}
			
			// Because the total is kept unwrapped, the default limit of 500 allows about 1.4 turns
			// each way.
			if(wheelAngle > wheelAngleMax){
				wheelAngle = wheelAngleMax;
			} else if (wheelAngle < -wheelAngleMax) {
				wheelAngle = -wheelAngleMax;
			}

			wheelOldAngle = wheelNewAngle;
			log ("Wheel Angle: " + wheelAngle);
		}

		void doSteeringWidgetRotation(){
			transform.rotation = Quaternion.Euler(0.0f, 0.0f, wheelAngle);		
			if(wheelAngle !=0.0f ){
				wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
			} else {
				wheelAngleScaledToOne = 0.0f;
			}
			log ("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
		}

		/// <summary>
		/// Rotates the widget and updates wheelAngleScaledToOne from the angle left by the previous
		/// frame, but does not send that value to DriveInput.
		/// </summary>
		void resetWheel(){
			if(!Mathf.Approximately (0.0f, wheelAngle)) {
				log ("Resetting wheel angle: " + wheelAngle);
				doSteeringWidgetRotation ();
				
				float deltaAngle = speedRotateBack * Time.deltaTime;
				// With speed 1000 and a 0.016 s frame the step is 16 degrees, so an angle of 10
				// snaps to zero here. The next frame then takes the else branch and sets isReset.
				if (Mathf.Abs (deltaAngle) > Mathf.Abs (wheelAngle)) {
					wheelAngle = 0.0f;
					return;
				}
				//Direction of the step depends on if your current value is above or below your goal and if your speed is set to be negative or positive.
				if (wheelAngle > 0.0f) {
					wheelAngle -= deltaAngle;
				} else {
					wheelAngle += deltaAngle;
				}
			} else {
				wheelAngle = 0.0f;
				wheelAngleScaledToOne = 0.0f;
				doSteeringWidgetRotation();
				isReset = true;
			}
		}

		/// <summary>
		/// Does not rotate the transform. With isPressed and isReset both false, the next Update
		/// calls resetWheel, which finds the angle at zero and sets the rotation to identity.
		/// </summary>
		public void reset(){
			wheelAngleScaledToOne = 0.0f;
			wheelAngle = 0.0f;
			wheelOldAngle = 0.0f;
			isReset = false;
			isPressed = false;
		}

		private void log(string info){
		}
	}
}
