/*
 * Turns a touch-dragged UI widget into a steering value. OnPress stores the widget centre in
 * screen space and the finger's starting angle. Each drag adds the signed change of the finger's
 * angle around that centre, clamps the total to ±wheelAngleMax, rotates the widget and publishes
 * wheelAngleScaledToOne. Once the wheel is released, Update eases the angle back to zero at
 * speedRotateBack degrees per second and then sets isReset to stop.
 */
using UnityEngine;

public class CarSteeringWheel : MonoBehaviour {

    #region PUBLIC_VAR

    /// <summary>
    /// Can exceed 360, so the wheel may turn more than one full turn each way.
    /// </summary>
    public float wheelAngleMax = 500;

    public float speedRotateBack = 1000;

    /// <summary>
    /// Read by other code: ranges from -1 to 1 with the sign flipped, so a counterclockwise wheel
    /// angle of 250 out of 500 gives -0.5.
    /// </summary>
    public float wheelAngleScaledToOne;

    #endregion

    #region PRIVATE_VAR

    Camera cameraReference;

    UIWidget uiWidget;

    Vector3 wheelCenter;

    float wheelAngle = 0;

    float wheelOldAngle;

    bool isReset;

    bool isPressed;

    #endregion

    #region UNITY_CALLBACKS

    void Start () {
        uiWidget = GetComponent<UIWidget>();
        cameraReference = UICamera.mainCamera.GetComponent<Camera>();
    }

    void Update () {
        if (!isPressed && !isReset)
            resetWheel();
    }

    #endregion


    #region CALLBACKS

    /// <summary>
    /// Called on both press and release; a release leaves isReset false, so Update starts easing
    /// the wheel back.
    /// </summary>
    void OnPress(bool isPressed) {
        wheelCenter = cameraReference.WorldToScreenPoint(uiWidget.worldCenter);
        log("Widget Center: " + wheelCenter.ToString());
        this.isPressed = isPressed;
        wheelOldAngle = Vector2.SignedAngle(Vector2.up, new Vector3(UICamera.lastEventPosition.x - wheelCenter.x, UICamera.lastEventPosition.y - wheelCenter.y, 0));
        isReset = false;
    }

    void OnDrag(Vector2 delta) {
        if (isPressed) {
            doSteeringCalculations();
            doSteeringWidgetRotation();
        }
    }

    void doSteeringCalculations() {

        // Signed angle from straight up, positive counterclockwise, so the change keeps its sign
        // when the finger crosses the vertical line through the centre.
        float wheelNewAngle = Vector2.SignedAngle(Vector2.up, new Vector3(UICamera.lastEventPosition.x - wheelCenter.x, UICamera.lastEventPosition.y - wheelCenter.y, 0));

        Vector2 onlyXLastEventPosition = UICamera.lastEventPosition;

        // Moves closer than 10 pixels to the centre are not added, since there a small finger
        // motion swings the angle widely; the old angle is still updated.
        if (Vector2.Distance(new Vector2(onlyXLastEventPosition.x, UICamera.lastEventPosition.y), new Vector2(wheelCenter.x, wheelCenter.y)) > 10) {

            // DeltaAngle takes the short way round, so going from 170 to -170 adds 20 rather than
            // -340.
            wheelAngle += Mathf.DeltaAngle(wheelOldAngle, wheelNewAngle);
        }
        if (wheelAngle > wheelAngleMax)
            wheelAngle = wheelAngleMax;
        else if (wheelAngle < -wheelAngleMax)
            wheelAngle = -wheelAngleMax;

        wheelOldAngle = wheelNewAngle;

        log("Wheel Angle: " + wheelAngle);
    }

    void doSteeringWidgetRotation() {
        transform.rotation = Quaternion.Euler(0f, 0f, wheelAngle);
        if(wheelAngle != 0)
            wheelAngleScaledToOne = -wheelAngle / wheelAngleMax;
        else
            wheelAngleScaledToOne = 0;
        log("Wheel Angle Scale To One: " + wheelAngleScaledToOne);
    }

    #endregion

    /// <summary>
    /// Sets the wheel to 0 rotation
    /// </summary>
    void resetWheel() {
        if (!Mathf.Approximately(0f, wheelAngle)) {
            log("Resetting wheel angle: " + wheelAngle);
            // The widget shows the previous frame's angle before this frame's step is taken.
            doSteeringWidgetRotation();

            float deltaAngle = speedRotateBack * Time.deltaTime;

            // When the remaining angle is smaller than this frame's step it snaps to 0; the next
            // Update then takes the else branch and sets isReset.
            if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle)) {
                wheelAngle = 0;
                return;
            }
            if (wheelAngle > 0)
                wheelAngle -= deltaAngle;
            else
                wheelAngle += deltaAngle;
        }
        else {
            wheelAngle= 0;
            wheelAngleScaledToOne = 0;
            doSteeringWidgetRotation();
            isReset = true;
        }
    }

    /// <summary>
    /// Inicialización a valores por defecto
    /// </summary>
    public void reset() {
        // Leaves isReset false, so the next Update runs resetWheel once and marks the wheel as
        // reset.
        wheelAngleScaledToOne = 0;

        wheelAngle = 0;

        wheelOldAngle = 0;

        isReset = false;

        isPressed = false;
    }

    void log(string info) {
        Logger.Log("SteeringWheel " + info);
    }
}
