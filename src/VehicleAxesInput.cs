/*
 * Translates driving commands into a MobileInput on the same object. Gas, Handbrake, Brake and
 * SetDir clamp their value and forward it, doing nothing when no MobileInput was found. In
 * steering-wheel mode, Update feeds the wheel's angle to SetDir every frame. Leaving pause through
 * the OnPause event zeroes every control and resets the touch flags and the MobileInput. ResetCar
 * lifts the selected car by 3 units and levels it.
 */
using UnityEngine;

public class VehicleAxesInput : MonoBehaviour {

    public MobileInput currentMobileInput;
    private bool m_doReset;
    private float gas;
    private float brakes;
    private float handbrake;
    private float dirLeft;
    private float dirRight;
    private const float STEP_INCREMENT = 0.0375f;
    private const float STEP_DECREMENT = 0.0375f;
    private const float STEP_HANDBRAKE = 0.0425f;
    public Transform[] brakeLights;
    private Coroutine brakeLightsCoroutine;

    private bool isBraking;
    private bool isRight;
    private bool isLeft;
    private bool isGas;
    private bool isHandBrake;

	public float MaxSteerAngle = 40f;
	public bool continuousForwardAndReverse = true;
    public float steerInput { get; set; }
    public float forwardInput { get; set; }
    public float reverseInput { get; set; }
    public float handbrakeInput { get; set; }
	public string steerAxis = "Horizontal";
	public string throttleAndBrakeAxis = "Vertical";
	public string handbrakeAxis = "Jump";
	public KeyCode resetVehicleKey = KeyCode.Return;
    private float timeBreaking = 0.5f;
    public CarSteeringWheel steeringWheel;
    public bool inputsAreBlocked;
	
	void OnEnable () {
        // Fetched again on every enable. If it is missing, the setter methods skip forwarding.
        currentMobileInput = GetComponent<MobileInput>();
    }

    void Start()
    {
        //Criada función que espera un booleano para la pausa.
        Scene2GameLogic.OnPause += new Pause(Reset);
    }

	/// <summary>
	/// Only steering is driven here, scaled to -1..1 by the wheel. Throttle and brakes come from
	/// the setter methods.
	/// </summary>
	void Update () {
        if (Scene2GameLogic.instance.currentControl == DriveControl.STEERING_WHEEL)
        {
            steerInput = steeringWheel.wheelAngleScaledToOne;
            SetDir(steerInput);
        }
	}

    void OnDestroy()
    {
        //Aquí destruimos la función del OnPause para que no se quede referenciado cuando no le corresponde.
        Scene2GameLogic.OnPause -= new Pause(Reset);
    }

    /// <summary>
    /// Runs from OnPause. A true argument does nothing; false zeroes steer, handbrake, brake and
    /// gas, then clears the touch state.
    /// </summary>
    public void Reset(bool pause)
    {
        if (!pause)
        {
            SetDir(0);
            Handbrake(0);
            Brake(0f);
            Gas(0f);

            ResetAllTouchInput();
        }
    }

    public void ResetAllTouchInput()
    {
        Brake(0f);

        isRight = false;
        isLeft = false;
        isGas = false;
        isHandBrake = false;

        currentMobileInput.ResetInput();
    }

    public void ResetVelocities()
    {
        // Acts on this object's own Rigidbody, not on the selected car from ManagerCarLoader.
        Rigidbody playerVehicle = GetComponent<Rigidbody>();
        playerVehicle.velocity = Vector3.zero;
        playerVehicle.angularVelocity = Vector3.zero;
    }

    //Esta función hace que el coche vuelva a estar bien orientado.
    public void ResetCar()
    {
        Transform playerVehicle = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        // Allow Camera to move behind the Vehicle
        VehicleAxesCameraController cameraHolder = Camera.main.transform.GetComponent<VehicleAxesCameraController>();
        // Outside third-person mode, the main camera is also raised by 3 units, keeping its height
        // relative to the lifted car.
        if (cameraHolder != null && cameraHolder.mode != VehicleAxesCameraController.CamModes.third)
        {
            Camera.main.transform.position = Camera.main.transform.position + Vector3.up * 3;
        }
        //Para que no se ponga detrás de forma errónea y poder usar minimapa.
        playerVehicle.transform.position = new Vector3(playerVehicle.transform.position.x, playerVehicle.transform.position.y + 3, playerVehicle.transform.position.z);

        // Keeps only the yaw. For example, Euler (20, 90, 15) becomes (0, 90, 0), which sets the
        // car upright facing the same way.
        playerVehicle.localRotation = Quaternion.Euler(new Vector3(0, playerVehicle.localRotation.eulerAngles.y, 0));
    }

    public void Gas(float gas)
    {
        // Throttle is clamped to 0..1, so 1.4 becomes 1 and -0.2 becomes 0. Brake and handbrake
        // use the same range, and SetDir clamps to -1..1.
        float newGas = Mathf.Clamp(gas, 0, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetAccel(newGas);
        }
    }

    public void Handbrake(float eBrake)
    {
        float newEBrake = Mathf.Clamp(eBrake, 0, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetEbrake(newEBrake);
        }
    }

    public void SetDir(float steer)
    {
        float newDir = Mathf.Clamp(steer, -1, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetSteer(newDir);
        }
    }

    public void Brake(float brake)
    {
        float newBrake = Mathf.Clamp(brake, 0, 1);
        if (currentMobileInput != null)
        {
            currentMobileInput.SetBrake(newBrake);
        }
    }
}
