/*
 * Orbits the attached camera around a target, driven by EasyTouch gestures. Swipe events set yaw
 * and pitch velocities, which are scaled down by the screen diagonal. Update applies those
 * velocities each frame in unscaled time, removes roll and undoes the pitch step when the view
 * leaves the allowed angle range. It can also pull the camera toward a fixed radius. Pinch events
 * change the field of view directly and set isPinching, which freezes rotation until the pinch
 * ends. Handlers are subscribed in OnEnable and removed in OnDisable, so gestures are ignored
 * while the component is disabled.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;

public class RotateAround : MonoBehaviour {
    float timeLastFrame;
    float realDeltaTime;

    public Vector3 resetPosition;
	public Transform target;

    [SerializeField]
    private float zoomVelocity;

    [SerializeField]
    private float maximumPitch;

    [SerializeField]
    private float maximumFOV;

    [SerializeField]
    private float minimumFOV;

    [SerializeField]
    private float currentPitchVelocity;

    [SerializeField]
    private float currentYawVelocity;

    private float currentZoomVelocity;

    public float pitchVelocity;
    public float yawVelocity;

    private float dir;
    private float dirZoom;

    [Header("Walls Interaction")]
    [SerializeField]
    private bool avoidWalls;

    private Vector3 desiredPosition;

    private float screenFactor;

    public float angle;

    //Limit this pitch movement
    public float minPitchAngle = 85;
    public float maxPitchAngle = 140;

    public Camera camera { get; set;  }
    [SerializeField]
    private float radius = 10;
    [SerializeField]
    private float raidusSpeed = 5;

    private float factorSlow = 1.8f;

    public bool isPinching { get; set; }

    void Awake()
    {
        camera = GetComponent<Camera>();
        timeLastFrame = Time.realtimeSinceStartup;
    }

    void OnEnable()
    {
        EasyTouch.On_Swipe += On_Swipe;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
        EasyTouch.On_PinchIn += On_PinchIn;
        EasyTouch.On_PinchOut += On_PinchOut;
        EasyTouch.On_PinchEnd += On_PinchEnd;

        var screenResolution = Screen.currentResolution;
        // This is the diagonal of the screen resolution in pixels, times factorSlow. For 1920x1080
        // it is sqrt(3686400 + 1166400) ≈ 2203, and times 1.8 about 3965. Gesture deltas are
        // divided by it, so the same swipe turns the camera by a similar amount on different
        // resolutions.
        screenFactor = Mathf.Sqrt((screenResolution.height * screenResolution.height) + (screenResolution.width * screenResolution.width));

        screenFactor *= factorSlow;
    }

    void OnDisable()
    {
        EasyTouch.On_Swipe -= On_Swipe;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
        EasyTouch.On_PinchIn -= On_PinchIn;
        EasyTouch.On_PinchOut -= On_PinchOut;
        EasyTouch.On_PinchEnd -= On_PinchEnd;
    }

    void Update()
    {
        if(isPinching)
        {
            // Zeroing dir stops the orbit during a pinch. Only the next swipe sets dir again, so
            // rotation stays stopped after the pinch ends until a new swipe begins.
            dir = 0.0f;
        }
   
        // Both rotations pivot on the target and use the camera's own right and up axes. dir (0–1)
        // scales the swipe velocities, and unscaled time keeps the orbit moving when
        // Time.timeScale is 0.
        transform.RotateAround(target.position, transform.right, dir * currentPitchVelocity* Time.unscaledDeltaTime);
        transform.RotateAround(target.position, transform.up, dir * currentYawVelocity * Time.unscaledDeltaTime);

        // Multiplying by (1,1,0) keeps pitch and yaw and sets the z Euler angle to 0, which
        // removes any roll that the two rotations built up.
        transform.eulerAngles = Vector3.Scale(transform.eulerAngles, Vector3.up + Vector3.right);

        // This is 90 when the camera looks level with the target's up axis and 180 when it looks
        // straight down. With the defaults 85–140, the camera can look 5° above level and 50°
        // below it.
        angle = Vector3.Angle(transform.forward, target.up);

        if (angle < minPitchAngle || angle > maxPitchAngle)
            transform.RotateAround(target.position, transform.right, -dir * currentPitchVelocity* Time.unscaledDeltaTime);

        if (avoidWalls)
        {
            // The camera keeps its direction from the target but moves toward the point at radius
            // distance. It moves raidusSpeed units per second, so a camera 15 units away with
            // radius 10 and speed 5 takes about one second to arrive.
            desiredPosition = (transform.position - target.position).normalized * radius + target.position;
            transform.position = Vector3.MoveTowards(transform.position, desiredPosition, raidusSpeed * Time.unscaledDeltaTime);
        }
    }

    void On_Swipe(Gesture gesture)
    {
        currentYawVelocity = gesture.deltaPosition.x / screenFactor * yawVelocity;
        // The vertical delta is negated before scaling. These velocities hold until On_SwipeEnd
        // zeroes them, which stops the orbit even though dir keeps its last value.
        currentPitchVelocity = - (gesture.deltaPosition.y / screenFactor) * pitchVelocity;

        float speed = gesture.swipeVector.magnitude;
        // Swipe vector magnitude is clamped to 0–1, so any swipe with magnitude of at least 1
        // gives full speed.
        dir = Mathf.Clamp(speed   , 0.0f, 1.0f);
    }

    void On_SwipeEnd(Gesture gesture)
    {
        currentPitchVelocity = 0;
        currentYawVelocity = 0;
    }

    void On_PinchIn(Gesture gesture)
    {
        // Zoom is applied once per pinch event, not in Update. Pinch-in uses dirZoom 1, which
        // widens the field of view, and pinch-out uses -1. The step is deltaPinch / screenFactor *
        // zoomVelocity * unscaledDeltaTime.
        currentZoomVelocity = gesture.deltaPinch / screenFactor * zoomVelocity;

        dirZoom =1;
        isPinching = true;

        UpdateZoom();
    }

    void On_PinchOut(Gesture gesture)
    {
        currentZoomVelocity = gesture.deltaPinch / screenFactor * zoomVelocity;

        dirZoom = -1;

        isPinching = true;
        UpdateZoom();
    }

    void On_PinchEnd(Gesture gesture)
    {
        // Clearing isPinching lets Update rotate again, though dir stays 0 until the next swipe.
        isPinching = false;

        currentZoomVelocity = 0;
        dirZoom = 0.0f;
    }

    void UpdateZoom()
    {
        camera.fieldOfView = camera.fieldOfView + dirZoom * currentZoomVelocity * Time.unscaledDeltaTime;

        // The field of view is clamped after each step, so repeated pinches never push it outside
        // minimumFOV–maximumFOV.
        camera.fieldOfView = Mathf.Clamp(camera.fieldOfView, minimumFOV, maximumFOV);
    }

}
