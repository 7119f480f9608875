using UnityEngine;


/// <summary>
/// This script passes control data from a Mobile getter such as MobileInput to a VehicleParent component.
/// </summary>
[RequireComponent(typeof(VehicleParent))]
[DisallowMultipleComponent]
[AddComponentMenu("RVP/C#/Input/Mobile Input Getter", 2)]
public class VehicleAxesMobileInput : MonoBehaviour
{

    private VehicleParent vp; // pass control data to this script
    private MobileInput setter; // get control data from this script
    public float steerFactor = 1;
    public float flipFactor = 1;
    public bool useAccelerometer;
    [Tooltip("Multiplier for input addition based on rate of change of input")]
    public float deltaFactor = 10;
    private Vector3 accelerationPrev;
    private Vector3 accelerationDelta;

    private float brakeDelayCounter = 0.0F;
    [Header("Comportamiento del Input de Frenada")]
    public float FullBrakeDelay = 0.2F;

    private float accelX = 0.0F;
    private float smooth = 20.0F;
    private float diffX;
    private float offset;

    float MARGIN_DETECT_ACCELEROMETER = 0.02f;
    float DISTANCE_TURN_MOBILE = 0.27f;

    private const float THRESHOLD_ACCELEROMETER_VALUE = 0.005f;

    /// <summary>
    /// If MobileInput is not found here, Update keeps searching, so the start order of the car and
    /// MobileInput does not matter.
    /// </summary>
    void Start()
    {
        vp = GetComponent<VehicleParent>();
        FindSetter();
        enabled = true;
        Reset(false);
    }
    //Función para reseteo del input en el momento de pausa y despausa puesto que es para el volante y el acelerómetro.
    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so a disabled component does not react
        // to pause events.
        Scene2GameLogic.OnPause += new Pause(Reset);
    }
    void OnDisable()
    {
        Scene2GameLogic.OnPause -= new Pause(Reset);
    }
    //Función semihacky que resetea el input incluso en cambio de coche de carreras para controles.
    private void Reset(bool pause)
    {
        // Rereads the chosen control and the tilt calibration on every pause and unpause, so a
        // settings change takes effect on resume.
        useAccelerometer = Singleton<ManagerPlayerSettigns>.instance.driveControl == DriveControl.ACCELEROMETER;
        this.offset = Singleton<ManagerPlayerSettigns>.instance.calibrate;
    }

    void Update()
    {
        if (setter)
        {
            // sample change in acceleration ... eventually not used
            accelerationDelta = Input.acceleration - accelerationPrev;
            accelerationPrev = Input.acceleration;
            // pass the data from the setter to the VehicleParent....
            // ACCEL
            vp.SetAccel(setter.accel);
            // BRAKE & HANDBRAKE
            if (vp.localVelocity.z < 1)
            {
                // Below 1 unit of forward local speed (standing, slow or reversing), brake input
                // goes straight through and the handbrake is released.
                vp.SetBrake(setter.brake);
                vp.SetEbrake(0.0F);
            }
            else
            {
                // During a burnout, or with no brake input, the handbrake phase is skipped and the
                // counter is cleared.
                if (setter.brake > 0 && vp.burnout <= 0)
                {
                    // A brake press while moving forward first holds the handbrake until the
                    // counter reaches FullBrakeDelay, then switches to the normal brake. The
                    // counter adds Time.fixedDeltaTime once per Update, so 0.2 with a 0.02 step
                    // takes ten Update calls.
                    if (brakeDelayCounter < FullBrakeDelay)
                    {
                        brakeDelayCounter += Time.fixedDeltaTime;

                        vp.SetEbrake(1.0F);
                    }
                    else
                    {
                        vp.SetBrake(setter.brake);
                        vp.SetEbrake(0.0F);
                    }

                }
                else
                {
                    vp.SetBrake(setter.brake);
                    vp.SetEbrake(0.0F);
                    brakeDelayCounter = 0.0F;
                }
            }


            // BOOST
            vp.SetBoost(setter.boost);

            // STEER
            if (useAccelerometer)
            {
                DriveWithAccelerometer();
            }
            else
            {
                vp.SetSteer(setter.steer);
            }
           
        }
        else
        {
            // re-find the setter component if found earlier
            FindSetter();
        }
    }

    private void DriveWithAccelerometer()
    {

        this.diffX = Input.acceleration.x - this.offset;
        // Tilt within ±0.02 of the calibrated offset counts as level and gives zero steering;
        // accelX keeps its last value while level.
        if (diffX >= MARGIN_DETECT_ACCELEROMETER*-1 && diffX <= MARGIN_DETECT_ACCELEROMETER)
        {
            vp.SetSteer(0);
        }
        else
        {
            // Smoothed toward the calibrated tilt at rate deltaTime * 20, so at 60 fps each frame
            // moves about a third of the way.
            accelX = Mathf.Lerp(accelX, Input.acceleration.x - this.offset, Time.deltaTime * smooth);
            //Añadida esta variable para que vaya dependiendo del tamaño de la pantalla del dispositivo a la hora de girar.
            //1 es grande y por lo tanto tiene que girar bien poco el móvil para dar giros pequeños y 0 lo contrario
            float accelRefactor = 1f / DISTANCE_TURN_MOBILE;
            //Aquí le indicamos el giro final en base a lo recalculado en el refactor de la aceleración con este valor multiplicador.
            accelRefactor = accelX * accelRefactor;

            vp.SetSteer(accelRefactor*1.2f);

            vp.SetYaw(accelX * flipFactor);

        }
    }

    private void FindSetter()
    {
        // get a MobileInput component attached to this gameObject
        if (!setter)
        {
            // Searches the whole scene, not just this object, and uses the first MobileInput
            // found.
            setter = FindObjectOfType(typeof(MobileInput)) as MobileInput;
        }
    }
    public void ResetInputs()
    {
        setter.ResetInput();
    }
}
