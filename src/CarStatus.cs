/*
 * Connects one car's saved data to its scene object. On wake it fetches the car's info record by
 * carID and registers itself on that record, and Start then loads settings, upgrades and paint.
 * When dummy is false it also drives gameplay: it reads the drivetrain to compute a top speed,
 * keeps the rigidbody frozen until the scene-loaded event, parents the main camera to the car and
 * swaps between exterior and interior camera rigs. A challenge flag set by the mode events stops
 * camera swaps from moving the traffic spawner. The remaining methods answer HUD queries for
 * speed, gear and smoothed RPM, change paint and trigger respawns.
 */
using UnityEngine;

public class CarStatus : MonoBehaviour
{
    [Header("General")]
    public int carID;

    public CarInfo carInfo;
    public Rigidbody carRigidbody;
    public UpgradeManagerSimple upgradeManager;
    public VehicleParent vehicleParentReference;
    public CarColorApplyConfiguration carColorApplyConfiguration;

    [HideInInspector]
    public TrafficLauncher trafficLauncher;

    public AxesRepositionCarBehaviour reSpawnBehaviour;
    /// <summary>
    /// True between the challenge-mode and free-mode events; while true, SetCameraMode leaves the
    /// traffic spawner where it is.
    /// </summary>
    bool challengeOnProgress;
    public AIMStuntDetect aimStuntDetectReference;

    public VehicleAxesMobileInput mobileImputGet;
    [Space(3)]
    [Header("Cameras")]
    public Camera cameraReference;

    [SerializeField]
    Camera exteriorCamera, interiorCamera;

    /// <summary>
    /// Holds the active view; SetCameraMode writes it only for BACK_CAMERA and INNER_CAMERA, so the
    /// chronos cases leave it unchanged.
    /// </summary>
    public CarCamera cameraMode;

    [Header("Outside")]
    public GameObject exteriorCameraSystem;

    public Transform cameraPivot;
    public Transform cameraTransformFollow;
    public Transform cameraResetTransform;
    VehicleAxesCameraController axesExteriorCameraController;

    public Transform carExterior;
    public SpeedFeedback speedFeedback;

    [Header("InSide")]
    public GameObject interiorCameraSystem;
    public Transform interiorCameraPivot;

    public Transform carInterior;
    public SpeedFeedbackInterior interiorSpeedFeedback;


    [Header("ParticlesEffect")]
    public RubbishParticles crashParticles;

    Motor _iMotor;
    /// <summary>
    /// Resolved on first read from the VehicleParent on carRigidbody's object, not from
    /// vehicleParentReference, and cached after that.
    /// </summary>
    public Motor iMotor
    {
        get
        {
            if (_iMotor == null)
            {
                _iMotor = carRigidbody.transform.GetComponent<VehicleParent>().engine;
            }
            return _iMotor;
        }
    }

    /// <summary>
    /// Assigned in Start only for non-dummy cars; dummies keep it null, so their gear reads "N" and
    /// their RPM 0.
    /// </summary>
    GasMotor gMotor;
    /// <summary>
    /// Stays 0 on dummy cars and is -1 when CalculateMaxSpeed cannot follow the drivetrain.
    /// </summary>
    float maxVehicleSpeed;
    Vector3 auxRotation;

    [Space(1)]
    public bool dummy = true;

    [Header("Breakable Sound")]
    public AudioSource breakableObjectsAudioSource; // Place here the audio source with the sound of breaking something
    [HideInInspector] public float OriginalCameraFOV = 60f;

    [Space(3)]
    [Header("Transmision")]

    int backwardsGearsCount = 1;

    void Update()
    {
    }

    /// <summary>
    /// Runs before Start, so carInfo is set and linked back to this component before Load reads it;
    /// ManagerCarInfo must already exist at this point.
    /// </summary>
    public void Awake()
    {
        carInfo = ManagerCarInfo.instance.GetCarInfoById(carID, false);
        carInfo.currentCarStatus = this;
    }

    public void Start()
    {
        // Non-dummy cars start held in place, with velocities zeroed, Y position frozen and the
        // exterior camera in fixed mode; OnFinishedLoading releases the hold.
        if (!dummy)
        {
            // Stays null when the engine is not a GasMotor. CalculateMaxSpeed then returns -1,
            // GetGear reports "N" and GetEngineRPMZeroOne returns 0.
            gMotor = iMotor as GasMotor;

            maxVehicleSpeed = CalculateMaxSpeed();
            vehicleParentReference.topSpeed = maxVehicleSpeed;

            axesExteriorCameraController = exteriorCamera.GetComponent<VehicleAxesCameraController>();
            LockRigidbody();
            axesExteriorCameraController.EnterFixedMode();
        }

        // Runs for dummy cars too, applying the camera setting, upgrades and paint.
        Load();
    }
    void OnEnable()
    {
        // Subscribing here and removing in OnDisable keeps a disabled car from reacting to scene
        // and mode changes.
        ManagerScenes.OnFinishedLoading += OnFinishedLoading;
        Scene2GameLogic.OnFreeModeEnter += OnFreeModeEnter;
        Scene2GameLogic.OnChallengeModeEnter += OnChallengeModeEnter;
    }
    void OnDisable()
    {
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
        Scene2GameLogic.OnFreeModeEnter -= OnFreeModeEnter;
        Scene2GameLogic.OnChallengeModeEnter -= OnChallengeModeEnter;
    }
    void OnFinishedLoading()
    {
        // Unsubscribes itself first, so the release runs once per enable even if the event fires
        // again; the removal in OnDisable then has nothing to remove.
        ManagerScenes.OnFinishedLoading -= OnFinishedLoading;

        if (!dummy)
        {
            UnlockRigidbody();

            if (aimStuntDetectReference != null)
            {
                // Stunt detection starts only once the car is free to move.
                aimStuntDetectReference.detecSkills(true);
            }
        }
    }

    /// <summary>
    /// Walks the drivetrain from the engine along the first output drive of each link. It starts
    /// from the last torque-curve key's time times 1000, divides by the top gear ratio or the
    /// continuous maximum ratio for each transmission it passes, and at the first Suspension
    /// divides by 314.15927 and multiplies by the wheel circumference. Example: a last key of 8
    /// gives 8000, a top gear of 2 gives 4000, and a tire radius of 0.3 gives 4000 / 314.15927 ×
    /// 1.885 ≈ 24. A missing drive, a transmission with no outputs, a suspension without a wheel or
    /// any other component gives -1.
    /// </summary>
    public float CalculateMaxSpeed()
    {
        float maxSpeed = 0;
        // An engine that is not a GasMotor (gMotor null) gives -1, like a broken drive chain.
        if (gMotor != null && gMotor.outputDrives != null)
        {
            bool alreadyFound = false;
            if (gMotor.outputDrives.Length > 0)
            {
                maxSpeed = gMotor.torqueCurve.keys[gMotor.torqueCurve.length - 1].time * 1000f;
                DriveForce currentDrive = gMotor.outputDrives[0];
                while (!alreadyFound)
                {
                    if (currentDrive)
                    {
                        if (currentDrive.GetComponent<Transmission>())
                        {
                            Transmission transmission = currentDrive.GetComponent<Transmission>();
                            // A Transmission of neither type leaves the value unchanged, but the
                            // walk still goes on to its output.
                            if (transmission is GearboxTransmission)
                            {
                                GearboxTransmission gearboxTransmission = (GearboxTransmission)transmission;
                                maxSpeed /= gearboxTransmission.gears[gearboxTransmission.gears.Length - 1].ratio;
                            }
                            else if (transmission is ContinuousTransmission)
                            {
                                ContinuousTransmission continuousTransmission = (ContinuousTransmission)transmission;
                                maxSpeed /= continuousTransmission.maxRatio;
                            }

                            if (transmission.outputDrives.Length > 0)
                            {
                                currentDrive = transmission.outputDrives[0];
                            }
                            else
                            {
                                maxSpeed = -1;
                                alreadyFound = true;
                            }
                        }
                        else if (currentDrive.GetComponent<Suspension>())
                        {
                            Suspension suspension = currentDrive.GetComponent<Suspension>();
                            if (suspension.wheel)
                            {
                                maxSpeed /= 314.15927f;
                                maxSpeed *= (suspension.wheel.tireRadius * 2) * Mathf.PI;
                            }
                            else
                            {
                                maxSpeed = -1;
                            }
                            // A suspension always ends the walk, with or without a wheel.
                            alreadyFound = true;
                        }
                        else
                        {
                            maxSpeed = -1;
                            alreadyFound = true;
                        }
                    }
                    else
                    {
                        maxSpeed = -1;
                        alreadyFound = true;
                    }
                }
            }
            else
            {
                maxSpeed = -1;
            }
        }
        else
        {
            maxSpeed = -1;
        }
        return maxSpeed;
    }

    /// <summary>
    /// Reads the camera mode from player settings and applies the upgrade percentage, when an
    /// upgrade manager is set, and the stored paint. For non-dummy cars it then attaches the main
    /// camera and applies the chosen view.
    /// </summary>
    public void Load()
    {
        carID = carInfo.ID;

        cameraMode = ManagerPlayerSettigns.instance.carCamera;

        if (upgradeManager != null)
            upgradeManager.SetUpgradePercentage(carInfo.GetUpgradePercentage());

        LoadVisualsColor();

        if (!dummy)
        {
            // The main camera becomes a child of the car's pivot so that it follows the car.
            Camera.main.transform.parent = cameraPivot.transform;

            axesExteriorCameraController = exteriorCamera.GetComponent<VehicleAxesCameraController>();

            axesExteriorCameraController.target = cameraTransformFollow;
            // The field of view is stored before the quality settings are applied to the camera.
            OriginalCameraFOV = cameraReference.fieldOfView;
            // Default quality ultra is much blurry
            GraphicsModeChanger.ChangeCarCamera(ManagerPlayerSettigns.instance.quality, cameraReference);
            if (crashParticles)
            {
                // Crash particles take the colour of the high-quality material of the stored body
                // paint.
                crashParticles.ChangeColor(carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor.material.materialHigh.color);
            }
            SetCameraMode(cameraMode);
        }
    }
    /// <summary>
    /// BACK_CAMERA and INNER_CAMERA each show one model and camera rig and hide the other, point
    /// cameraReference at the active camera and, outside challenges, move the traffic spawner to
    /// it. CHRONOS_CAMERA parents the exterior rig to this car and NO_CHRONOS_CAMERA detaches it to
    /// the scene root; neither case changes visibility or cameraMode.
    /// </summary>
    public void SetCameraMode(CarCamera cameraMode)
    {
        switch (cameraMode)
        {
            case CarCamera.BACK_CAMERA:
                carExterior.gameObject.SetActive(true);
                exteriorCameraSystem.SetActive(true);
                if (trafficLauncher && !challengeOnProgress)
                {
                    trafficLauncher.RepositionSpawner(exteriorCamera.transform);
                }

                carInterior.gameObject.SetActive(false);
                interiorCameraSystem.SetActive(false);
                cameraReference = exteriorCamera;
                this.cameraMode = cameraMode;
                break;

            case CarCamera.INNER_CAMERA:
                carInterior.gameObject.SetActive(true);
                interiorCameraSystem.SetActive(true);
                if (trafficLauncher && !challengeOnProgress)
                {
                    trafficLauncher.RepositionSpawner(interiorCamera.transform);
                }
                carExterior.gameObject.SetActive(false);
                exteriorCameraSystem.SetActive(false);
                cameraReference = interiorCamera;
                this.cameraMode = cameraMode;
                break;

            case CarCamera.CHRONOS_CAMERA:
                exteriorCameraSystem.transform.parent = transform;
                break;

            case CarCamera.NO_CHRONOS_CAMERA:
                exteriorCameraSystem.transform.parent = null;
                break;
        }
        // In every case the interior rig's local X rotation is cleared while Y and Z are kept, so
        // (15, 90, 0) becomes (0, 90, 0).
        auxRotation = interiorCameraSystem.transform.localEulerAngles;
        interiorCameraSystem.transform.localEulerAngles = new Vector3(0, auxRotation.y, auxRotation.z);
    }

    /// <summary>
    /// Challenges use the fixed exterior camera and start from cleared touch input;
    /// PrepareToStartChallengeCountDown later lets the camera move again. Needs the exterior camera
    /// controller, which is only looked up for non-dummy cars.
    /// </summary>
    public void OnChallengeModeEnter()
    {
        challengeOnProgress = true;
        axesExteriorCameraController.EnterFixedMode();
        mobileImputGet.ResetInputs();
    }
    public void OnFreeModeEnter()
    {
        challengeOnProgress = false;
    }



    /// <summary>
    /// Cambia la posicion de la camara (si estaba arriba la baja y viceversa)
    /// </summary>
    public void ChangeCameraPosition()
    {
        // Any mode other than BACK_CAMERA switches to the back view; the choice is written to
        // player settings so that Load restores it.
        if (cameraMode == CarCamera.BACK_CAMERA)
        {
            SetCameraMode(CarCamera.INNER_CAMERA);
            ManagerPlayerSettigns.instance.carCamera = CarCamera.INNER_CAMERA;
        }

        else
        {
            SetCameraMode(CarCamera.BACK_CAMERA);
            ManagerPlayerSettigns.instance.carCamera = CarCamera.BACK_CAMERA;
        }
    }

    public void PrepareToStartChallengeCountDown()
    {
        axesExteriorCameraController.ExitFixedMode();
    }

    public void PrepareToStartChallenge()
    {
    }

    public void UnlockRigidbody()
    {
        // Clears every constraint, including the Y freeze set by LockRigidbody, and turns gravity
        // on.
        vehicleParentReference.rb.constraints = RigidbodyConstraints.None;
        vehicleParentReference.rb.useGravity = true;
    }

    public void LockRigidbody()
    {
        StopRigidbody();
        // Replaces any earlier constraints with a Y-position freeze only, so rotation and X/Z
        // movement stay free.
        vehicleParentReference.rb.constraints = RigidbodyConstraints.FreezePositionY;
    }

    public void StopRigidbody()
    {
        // Works on carRigidbody, while StopCarRigidBody below works on vehicleParentReference.rb;
        // both only zero the velocities.
        carRigidbody.velocity = Vector3.zero;
        carRigidbody.angularVelocity = Vector3.zero;
    }

    public void ResetInputs()
    {
        // Clears both the vehicle's own input state and the touch controls.
        vehicleParentReference.ResetInputs();
        mobileImputGet.ResetInputs();
    }

    /// <summary>
    /// Puts the velocity and angularvelocity of the car to zero
    /// </summary>
    public void StopCarRigidBody()
    {
        vehicleParentReference.rb.angularVelocity = Vector3.zero;
        vehicleParentReference.rb.velocity = Vector3.zero;
    }

    /// <summary>
    /// Resets the exterior camera to current setting of mode
    /// </summary>
    public void ResetCameraPosition()
    {
        // Does nothing in the interior view, and logs an error when no reset transform is
        // assigned.
        if (cameraMode == CarCamera.BACK_CAMERA)
        {
            if (cameraResetTransform)
            {
                // The controller is disabled while its transform is placed on the reset pose and
                // enabled again afterwards; the whole exterior rig is then moved to the same pose
                // and the back view is reapplied.
                axesExteriorCameraController.enabled = false;
                axesExteriorCameraController.transform.position = cameraResetTransform.position;
                axesExteriorCameraController.transform.rotation = cameraResetTransform.rotation;
                axesExteriorCameraController.enabled = true;
                exteriorCameraSystem.transform.position = cameraResetTransform.position;
                exteriorCameraSystem.transform.rotation = cameraResetTransform.rotation;
                SetCameraMode(cameraMode);
            }
            else
            {
                Debug.LogError("Se ha perdido la referencia al transform de reseteo de la camara. Comprobar si CarStatus lo tiene asignado");
            }
        }
    }

    public void FreeMode()
    {
    }

    /// <summary>
    /// A null colour logs an error and changes nothing. Otherwise the material is applied to the
    /// model and then recorded in the car's visual configuration, which is written to storage only
    /// by SaveVisualsColor.
    /// </summary>
    public void SetBodyColor(ColorInfo colorInfo)
    {
        if (colorInfo == null)
        {
            Debug.LogError("COLORINFO ES NULO");
            return;
        }

        carColorApplyConfiguration.ChangeBodyTone(colorInfo.material);
        carInfo.carVisualsConfiguration.SetBodyColor(colorInfo);
    }

    /// <summary>
    /// Same null rule and order as SetBodyColor, applied to the rims.
    /// </summary>
    public void SetRimsColor(ColorInfo colorInfo)
    {
        if (colorInfo == null)
        {
            Debug.LogError("COLORINFO ES NULO");
            return;
        }

        carColorApplyConfiguration.ChangeRimsTone(colorInfo.material);
        carInfo.carVisualsConfiguration.SetRimsColor(colorInfo);
    }

    /// <summary>
    /// Same null rule and order as SetBodyColor, applied to the windows.
    /// </summary>
    public void SetWindowColor(ColorInfo colorInfo)
    {
        if (colorInfo == null)
        {
            Debug.LogError("COLORINFO ES NULO");
            return;
        }

        carColorApplyConfiguration.ChangeWindowsTone(colorInfo.material);
        carInfo.carVisualsConfiguration.SetWindowColor(colorInfo);
    }

    /// <summary>
    /// Changes only the model; the value is not recorded in the visual configuration.
    /// </summary>
    public void SetLightAtributte(float value)
    {
        carColorApplyConfiguration.ChangeBodyLightValue(value);
    }

    public ColorInfo GetBodyColor()
    {
        return this.carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor;
    }

    public ColorInfo GetRimsColor()
    {
        return this.carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.rimColor;
    }

    public ColorInfo GetWindowColor()
    {
        return this.carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.windowColor;
    }

    public void SaveVisualsColor()
    {
        carInfo.carVisualsConfiguration.Save();
    }

    /// <summary>
    /// Reapplies the stored body, window and rim colours, which also writes each one back into the
    /// configuration; skipped entirely when no colour applier is assigned.
    /// </summary>
    public void LoadVisualsColor()
    {
        if (carColorApplyConfiguration)
        {
            SetBodyColor(carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor);
            SetWindowColor(carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.windowColor);
            SetRimsColor(carInfo.carVisualsConfiguration.colorConfiguration.colorInfo.rimColor);
        }
    }

    public float GetCurrentVelocity()
    {
        // Speed is the rigidbody's velocity magnitude in world units per second, or 0 without a
        // rigidbody.
        return (carRigidbody != null) ? carRigidbody.velocity.magnitude : 0;
    }

    public float GetVelocityProgress()
    {
        float currentVelocity = GetCurrentVelocity();
        // Returns 0 to 1 against the computed top speed, so a top speed of 24 and a speed of 12
        // give 0.5. With maxVehicleSpeed at 0 (dummy) or -1 (unreadable drivetrain), any speed
        // gives 0.
        return Mathf.InverseLerp(0, maxVehicleSpeed, currentVelocity);
    }

    public string GetGear()
    {
        // Uses Unity's null check on the motor; without a GasMotor the gear always reads "N".
        if (!gMotor)
        {
            return "N";
        }

        // With one backward gear: index 0 gives -1 and "R", index 1 gives 0 and "N", and index 3
        // gives "2".
        int gear = gMotor.transmission.currentGear - backwardsGearsCount;

        string gearString = string.Empty;
        if (gear > 0)
        {
            gearString = gear.ToString();
        }
        else
        {
            if (gear >= 0)
            {
                gearString = "N";
            }
            else
            {
                gearString = "R";
            }
        }

        return gearString;
    }

    /// <summary>
    /// Last value returned by GetEngineRPMZeroOne, used to limit how far the reading moves between
    /// calls.
    /// </summary>
    float lastRPM = 0;

    float lessUmbral = 0.01f;

    float moreUmbral = 0.03f;

    /// <summary>
    /// Limits the change per call: a drop larger than lessUmbral (0.01) is cut to 0.01, and a rise
    /// larger than moreUmbral (0.03) is cut to 0.01, while smaller changes pass through. Example
    /// with a last value of 0.5: 0.45 becomes 0.49, 0.6 becomes 0.51, and 0.52 stays 0.52. While
    /// lastRPM is 0 the raw value passes unchanged, so the first reading is not limited.
    /// </summary>
    public float GetEngineRPMZeroOne()
    {
        if (gMotor != null)
        {
            float rpm = gMotor.CalculateVisualRPMZeroOne();

            if (lastRPM != 0)
            {
                if (rpm + lessUmbral < lastRPM)
                {
                    rpm = lastRPM - lessUmbral;
                }
                else if (rpm - moreUmbral > lastRPM)
                {
                    rpm = lastRPM + lessUmbral;
                }
            }

            lastRPM = rpm;

            return rpm;
        }
        return 0f;
    }

    public void PlayBreakableOjbectSound(AudioClip clip, float volume, float pitch)
    {
        // Pitch is set on the shared source before PlayOneShot, so this clip plays at that pitch.
        breakableObjectsAudioSource.pitch = pitch;
        breakableObjectsAudioSource.PlayOneShot(clip, volume);
    }

    #region RespawnFeature

    /// <summary>
    /// Dummy cars never respawn; reSpawnBehaviour is only needed for non-dummy cars.
    /// </summary>
    public void ReSpawnCar()
    {
        if (!dummy)
        {
            reSpawnBehaviour.ReSpawn();
        }
    }

    public void ResetRespawnPoints()
    {
        if (!dummy)
        {
            reSpawnBehaviour.ResetPoints();
        }
    }

    #endregion RespawnFeature
}
