/*
 * Drives the game through simulated engine frames, from its start through the main menu into the
 * city, and checks the driving controls, the HUD, the cameras, respawning, pausing, the map, the
 * trigger zones, the stunt reports and zone streaming. The GameTest constructor resets the world,
 * so each test first reaches the city itself, through Drive or GameScenes.Start. Tests act through
 * Tap and Press, which send NGUI messages and run one frame, through Input overrides, or through
 * FreeDriveScenes.Touch for trigger contacts. They read results back from the game's singletons
 * and from found objects. Waits go through Engine.RunUntil, which is bounded in simulated seconds
 * and whose result each test asserts.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FreeDriveTests : GameTest
{
    /// <summary>
    /// These are properties, not fields, so each read looks up the current singleton and selected
    /// car again; after a return to the menu and a second drive, they point at the new car.
    /// </summary>
    static ManagerCarLoader Loader => Singleton<ManagerCarLoader>.instance;
    static CarStatus Car => Loader.selectedCarStatus;
    static GUIControllerGame Gui => GUIControllerGame.instance;
    /// <summary>
    /// Finds the car's child named CrashDetector anew on every read.
    /// </summary>
    static Collider Detector => Car.transform.Find("CrashDetector").GetComponent<Collider>();

    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;
    /// <summary>
    /// A scene counts as reached only once no LoadingScene object is left, so tests do not continue
    /// while the loading screen is still up.
    /// </summary>
    static bool Active(string scene) => SceneManager.GetActiveScene().name == scene && Object.FindObjectOfType<LoadingScene>() == null;
    /// <summary>
    /// GameObject.Find takes a name or a path and finds only active objects; a missing object
    /// throws on GetComponent.
    /// </summary>
    static T Named<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>The game up to the main menu, then the garage's drive button, until the city is there.</summary>
    void Drive()
    {
        // Reaches the main menu under a 10 second bound, then goes on to the game.
        GameScenes.Start();
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
        GoToGame();
    }

    /// <summary>From the main menu, the garage's drive button, until the city is there.</summary>
    static void GoToGame()
    {
        // The garage is opened first, because Tap uses GameObject.Find, which does not find the
        // drive button until it is active.
        Tap("btnGarage");
        Tap("wdDriveButton");
        // The game counts as reached only when 2Game is active and the city scene is loaded beside
        // it.
        Assert.True(Engine.RunUntil(() => Active("2Game") && Loaded(GameScenes.CityScene), 10f));
    }

    /// <summary>
    /// Holds the key down for exactly one frame and releases it on the next, so a handler sees one
    /// press and the next test step starts with the key up.
    /// </summary>
    void Press(KeyCode key)
    {
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
    }

    [Fact]
    public void DrivingFromTheMenuSpawnsTheChosenCarAtTheGarageBehindItsCamera()
    {
        Drive();

        Assert.Equal(Loader.selectedCarInfo.ID, Car.carID);
        Assert.Same(Car, Loader.selectedCarInfo.currentCarStatus);
        Assert.Equal(Singleton<ManagerPOIInfo>.instance.poisGarage.spawnPoint, Car.transform.position);
        Assert.True(Gui.guiWdHUD.gameObject.activeInHierarchy);
        // The main camera sits three levels below the car's transform in the hierarchy.
        Assert.Same(Car.transform, Camera.main.transform.parent.parent.parent);
        Color body = Loader.selectedCarInfo.carVisualsConfiguration.colorConfiguration.colorInfo.bodyColor.material.materialHigh.color;
        // The crash particles must start with the same colour as the body colour chosen for the
        // car.
        Assert.Equal(body, Car.crashParticles.particles[0].main.startColor.color);
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }

    [Fact]
    public void PedalsAndArrowsMoveTheCarsInputs()
    {
        Drive();
        MobileInput input = Object.FindObjectOfType<DriveInput>().currentMobileInput;
        VehicleParent vehicle = Car.vehicleParentReference;
        // The arrow buttons are the default steering control.
        Assert.True(Object.FindObjectOfType<GUICarDriveController>().wdArrows.gameObject.activeSelf);

        Press("btnGas", true);
        Press("btnDirLeft", true);
        // Holding gas and left gives full throttle, no brake and full left, which is steerInput
        // -1.
        Assert.Equal((1f, 0f, -1f), (vehicle.accelInput, vehicle.brakeInput, vehicle.steerInput));

        Press("btnGas", false);
        Press("btnDirLeft", false);
        Press("btnBrake", true);
        Press("btnDirRight", true);
        Press("btnHandBrake", true);
        // After gas and left are released, brake, right and handbrake give accel 0, brake 1, steer
        // +1 and ebrake 1 on the mobile input.
        Assert.Equal((0f, 1f, 1f, 1f), (vehicle.accelInput, vehicle.brakeInput, vehicle.steerInput, input.ebrake));
    }

    [Fact]
    public void HoldingTheBrakeWhileRollingHoldsTheHandbrakeOnlyUntilTheFullBrake()
    {
        Drive();
        VehicleParent vehicle = Car.vehicleParentReference;
        // The car is rolling forward at 10 m/s when the brake goes down.
        Car.carRigidbody.velocity = Car.transform.forward * 10f;
        Press("btnBrake", true);
        // While the car rolls, the brake button first drives the handbrake (ebrake 1) and leaves
        // the brake at 0.
        Assert.Equal((0f, 1f), (vehicle.brakeInput, vehicle.ebrakeInput));
        // After ten more frames the input has switched over to the full brake, and the loop checks
        // on three further frames that it stays that way.
        Engine.Frames(10);
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame();
            Assert.Equal((1f, 0f), (vehicle.brakeInput, vehicle.ebrakeInput));
        }
    }

    [Fact]
    public void TheSteeringWheelOrTiltSteerOnceChosenInThePause()
    {
        Drive();
        ManagerPlayerSettigns settings = Singleton<ManagerPlayerSettigns>.instance;
        VehicleParent vehicle = Car.vehicleParentReference;
        Tap("wdPauseButton");
        // The setting is changed while the game is paused and only takes effect once Continue is
        // tapped.
        settings.driveControl = DriveControl.STEERING_WHEEL;
        Tap("btnContinue");
        Engine.Frame();
        CarSteeringWheel wheel = Object.FindObjectOfType<CarSteeringWheel>();
        Assert.False(Object.FindObjectOfType<GUICarDriveController>().wdArrows.gameObject.activeSelf);

        // The wheel widget's centre in screen pixels, which the press and drag positions below are
        // measured from.
        Vector2 centre = UICamera.mainCamera.WorldToScreenPoint(wheel.GetComponent<UIWidget>().worldCenter);
        UICamera.lastEventPosition = centre + Vector2.up * 100f;
        wheel.SendMessage("OnPress", true);
        // The press is 100 px above the centre and the drag ends 100 px to its right, a quarter
        // turn clockwise, so the steer is 90 / wheelAngleMax.
        UICamera.lastEventPosition = centre + Vector2.right * 100f;
        wheel.SendMessage("OnDrag", Vector2.zero);
        Engine.Frames(2);
        Assert.Equal(90f / wheel.wheelAngleMax, vehicle.steerInput, 3);
        // The point (-70, -70) lies below and to the left of the centre, a further 135° clockwise
        // past the right. The total is 90 + 135 = 225°, so the angle keeps adding up past 180°
        // instead of wrapping.
        UICamera.lastEventPosition = centre + new Vector2(-70f, -70f);
        wheel.SendMessage("OnDrag", Vector2.zero);
        Engine.Frames(2);
        Assert.Equal(225f / wheel.wheelAngleMax, vehicle.steerInput, 3);
        // The gas button still works while the wheel is shown.
        Press("btnGas", true);
        Assert.Equal(1f, vehicle.accelInput);
        Press("btnGas", false);

        Tap("wdPauseButton");
        settings.driveControl = DriveControl.ACCELEROMETER;
        settings.calibrate = 0f;
        Tap("btnContinue");
        // With calibrate at 0, an acceleration x of -0.27 tilts the device to the left. After 30
        // frames the test expects the wheel hidden and steerInput below -1.
        Input.acceleration = new Vector3(-0.27f, 0f, -1f);
        Engine.Frames(30);
        Assert.False(wheel.gameObject.activeInHierarchy);
        Assert.True(vehicle.steerInput < -1f);
    }

    [Fact]
    public void TheHudShowsTheSpeedInTheChosenUnitsTheGearAndTheRevs()
    {
        Drive();
        GUIWdHUD hud = Gui.guiWdHUD;
        // 25 m/s × 3.6 = 90 km/h, which the HUD shows as "90" in third gear, with the rev fill
        // above half.
        Car.carRigidbody.velocity = Car.transform.forward * 25f;
        Engine.Frame();
        Assert.Equal(("90", "KMH", "3"), (hud.lbSpeed.text, hud.lbUnit.text, hud.lbGear.text));
        Assert.True(hud.spGearFill.fillAmount > 0.5f);

        Tap("wdPauseButton");
        Singleton<ManagerPlayerSettigns>.instance.units = Units.MPH;
        Tap("btnContinue");
        // Reversing at 5 m/s is 5 × 2.237 ≈ 11.2 mph, shown as "11" with gear "R".
        Car.carRigidbody.velocity = -Car.transform.forward * 5f;
        Engine.Frame();
        Assert.Equal(("11", "MPH", "R"), (hud.lbSpeed.text, hud.lbUnit.text, hud.lbGear.text));
    }

    [Fact]
    public void TheCarButtonTogglesItsWindowAndTheCameraGoesInsideTheCarAndBackTakingTheTrafficAlong()
    {
        Drive();
        Tap("wdCarButton");
        Assert.True(Gui.guiWdHUD.wdCarSettings.gameObject.activeSelf);
        Tap("wdCarButton");
        Assert.False(Gui.guiWdHUD.wdCarSettings.gameObject.activeSelf);

        TSTrafficSpawner traffic = Object.FindObjectOfType<TSTrafficSpawner>();
        // The traffic spawner rides on the main camera, so traffic follows whichever camera is in
        // use.
        Assert.Same(Camera.main.transform, traffic.transform.parent);

        Tap("wdCameraButton");
        Assert.True(Car.interiorCameraSystem.activeSelf && !Car.exteriorCameraSystem.activeSelf);
        Assert.Equal(CarCamera.INNER_CAMERA, Singleton<ManagerPlayerSettigns>.instance.carCamera);
        // With the inner camera, the spawner moves under the car's camera reference, and the
        // choice is stored in the player settings.
        Assert.Same(Car.cameraReference.transform, traffic.transform.parent);

        Tap("wdCameraButton");
        Assert.True(Car.exteriorCameraSystem.activeSelf && !Car.interiorCameraSystem.activeSelf);
        Assert.Equal(CarCamera.BACK_CAMERA, Singleton<ManagerPlayerSettigns>.instance.carCamera);
    }

    [Fact]
    public void RespawnPutsAnOverturnedCarBackWhereItLastDroveSafely()
    {
        Drive();
        GUIRespawnCar respawn = Object.FindObjectOfType<GUIRespawnCar>();
        // The car's spawn position, where it stands upright; it stays there for 1.5 s before being
        // moved.
        Vector3 safe = Car.transform.position;
        Engine.Run(1.5f);
        Car.transform.position = safe + new Vector3(5f, 3f, 20f);
        // Lifts and shifts the car and rolls it 180° about z, leaving it upside down.
        Car.transform.rotation = Quaternion.Euler(0f, 90f, 180f);
        Engine.Run(1f);
        Assert.False(respawn.reSpawnButton.gameObject.activeSelf);
        Engine.Run(1.5f);
        // The respawn button is not shown after 1 s upside down but is shown by 2.5 s, so the
        // offer comes between those times.
        Assert.True(respawn.reSpawnButton.gameObject.activeSelf);

        Tap("btnRespawn");
        // Respawn puts the car exactly back at the safe point, upright, and hides the button
        // again.
        Assert.Equal(safe, Car.transform.position);
        Assert.Equal(Vector3.up, Car.transform.up);
        Assert.False(respawn.reSpawnButton.gameObject.activeSelf);
    }

    [Fact]
    public void RespawnIsOfferedWhenTheCarIsStuckWithTheGasDown()
    {
        Drive();
        GUIRespawnCar respawn = Object.FindObjectOfType<GUIRespawnCar>();
        Car.carRigidbody.velocity = Car.transform.forward * 10f;
        Engine.Run(3f);
        // Three seconds of normal driving at 10 m/s bring no respawn offer.
        Assert.False(respawn.reSpawnButton.gameObject.activeSelf);

        Car.carRigidbody.velocity = Vector3.zero;
        Press("btnGas", true);
        Engine.Run(2.5f);
        // The car stopped dead with the gas held for 2.5 s counts as stuck.
        Assert.True(respawn.reSpawnButton.gameObject.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeContinueResumesAndBackToMenuLoadsTheMenu()
    {
        Drive();
        Tap("wdPauseButton");
        float time = Time.time;
        Engine.Run(1f);
        // With the time scale at 0, Time.time does not move across one simulated second.
        Assert.Equal((0f, time), (Time.timeScale, Time.time));
        Assert.True(Gui.guiPnPause.gameObject.activeSelf && !Gui.guiWdHUD.gameObject.activeSelf);

        Tap("btnContinue");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Gui.guiWdHUD.gameObject.activeSelf && !Gui.guiPnPause.gameObject.activeSelf);

        // The back key pauses the game as the pause button does.
        Press(KeyCode.Escape);
        Assert.Equal(0f, Time.timeScale);
        Tap("btnMenu");
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
        // Loading the menu from the pause restores the time scale to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ASecondTapOnBackToMenuWhileItLoadsLoadsTheMenuOnce()
    {
        Drive();
        int loads = 0;
        // Subscribed after Drive, so the first load of the menu at start-up is not counted; only
        // loads of 1MainMenu add to the count.
        SceneManager.sceneLoaded += (scene, mode) => loads += scene.name == "1MainMenu" ? 1 : 0;
        Tap("wdPauseButton");
        // The button is looked up once before the first tap, so the second click goes to the same
        // object.
        GameObject menu = GameObject.Find("btnMenu");
        Tap("btnMenu");
        // The second click is sent straight away, with no frame in between, while the first load
        // is under way.
        menu.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
        // Three more seconds give a second load time to show up in the count.
        Engine.Run(3f);
        Assert.Equal(1, loads);
    }

    [Fact]
    public void OnLowQualityTheCityGetsTheLowTrafficCount()
    {
        GameScenes.Start();
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
        SettingsScenes.OpenSettings();
        Tap(SettingsScenes.SettingsPanel + "wdQuality");
        // One tap on the quality widget from the start settings gives Quality.LOW.
        Assert.Equal(Quality.LOW, SettingsScenes.Settings.quality);
        SettingsScenes.OpenSettings();
        GoToGame();
        // On low quality, the city's traffic spawner is set to 2 cars.
        Assert.Equal(2, Object.FindObjectOfType<TSTrafficSpawner>().amount);
    }

    [Fact]
    public void TheMapOpensOnTheCarPansZoomsAndClosesAndOpensAgain()
    {
        Drive();
        Tap("wdPauseButton");
        Tap("btnMap");
        // The map is loaded additively; it counts as open once its loading screen has gone.
        Assert.True(Engine.RunUntil(() => Loaded("MapAditive") && Object.FindObjectOfType<LoadingScene>() == null, 5f));
        Minimap map = Object.FindObjectOfType<Minimap>();
        Blip1 marker = Object.FindObjectOfType<MyPosition>().GetComponent<Blip1>();
        // One frame lets the position marker take up the car's place.
        Engine.Frame();
        Assert.Same(Car.transform, marker.target);
        // A zero local position means the map opens centred on the car.
        Assert.Equal(Vector3.zero, marker.transform.localPosition);

        EasyTouch.RaiseSwipe(new Gesture { deltaPosition = new Vector2(Screen.width * 0.1f, 0f) });
        Engine.Frame();
        // A swipe of a tenth of the screen width to the right moves the marker left by an amount
        // proportional to the swipe, checked to one decimal.
        Assert.Equal(-0.1f * 2048f * 0.7f, marker.transform.localPosition.x, 1);

        EasyTouch.RaisePinchOut(new Gesture { deltaPinch = Screen.width });
        EasyTouch.RaisePinchOut(new Gesture { deltaPinch = Screen.width });
        EasyTouch.RaisePinchEnd(new Gesture());
        // Two full-screen-width pinch-outs, then a pinch end, leave the zoom level above 1.
        Assert.True(map.zoomLevel > 1f);

        Press(KeyCode.Escape);
        Assert.True(Engine.RunUntil(() => !Loaded("MapAditive"), 2f));
        Tap("btnMap");
        // After Escape has unloaded the map, it can be opened again.
        Assert.True(Engine.RunUntil(() => Loaded("MapAditive") && Object.FindObjectOfType<LoadingScene>() == null, 5f));
    }

    [Fact]
    public void ClosingTheMapByItsButtonLeavesNoBackActionThatUnloadsAnotherScene()
    {
        Drive();
        ManagerScenes scenes = Singleton<ManagerScenes>.instance;
        // The newest additive scene before the map is opened, which must stay loaded at the end.
        string below = scenes.GetLastAditiveScene().name;
        Tap("wdPauseButton");
        Tap("btnMap");
        Assert.True(Engine.RunUntil(() => Loaded("MapAditive") && Object.FindObjectOfType<LoadingScene>() == null, 5f));

        Tap("btnCloseMap");
        Engine.Frames(3);
        Assert.False(Loaded("MapAditive"));
        Assert.Equal(0f, Time.timeScale);
        // Closing the map by its button keeps the game paused with the pause panel showing.
        Assert.True(Gui.guiPnPause.gameObject.activeSelf);
        Press(KeyCode.Escape);
        Engine.Frames(3);
        Assert.False(Loaded("MapAditive"));
        // The Escape that follows must not unload the scene that was below the map.
        Assert.Equal(below, scenes.GetLastAditiveScene().name);
        Assert.True(Loaded(below));
    }

    [Fact]
    public void TheMapFromTheRadarPausesTheGameAndTheBackKeyResumesIt()
    {
        Drive();
        Tap("wdRadar");
        Assert.True(Engine.RunUntil(() => Loaded("MapAditive") && Object.FindObjectOfType<LoadingScene>() == null, 5f));
        // A map opened from the radar pauses the game.
        Assert.Equal(0f, Time.timeScale);

        Press(KeyCode.Escape);
        Assert.True(Engine.RunUntil(() => !Loaded("MapAditive"), 2f));
        Assert.Equal(1f, Time.timeScale);
        // The back key unloads the map, resumes time and clears the mapFromRadar flag.
        Assert.False(Singleton<ManagerScenes>.instance.mapFromRadar);
    }

    [Fact]
    public void LeavingTheWorldPutsTheCarBackAtItsSpawnPointBehindTheLoadingScreen()
    {
        Drive();
        Vector3 spawn = Loader.lastPointInteractionable.position;
        Car.transform.position = new Vector3(1000f, 0f, 1000f);
        FreeDriveScenes.Touch(Detector, Named<Collider>("CarLifeGuard"));
        // Touch also sends each contact to the car's rigidbody object, so the car root gets the
        // lifeguard contact twice here; the car must still be back at the spawn point before any
        // frame has run.
        FreeDriveScenes.Touch(Car.transform.Find("Streetlights").GetComponent<Collider>(), Named<Collider>("CarLifeGuard"));
        Assert.Equal(spawn, Car.transform.position);
        Engine.Frame();
        // After one frame there is exactly one loading screen, in spite of the two contacts.
        Assert.Single(Object.FindObjectsOfType<LoadingScene>());
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<LoadingScene>() == null, 5f));
    }

    [Fact]
    public void EnteringTheWorkshopZoneLoadsTheWorkshopAndKeepsItsDoorAsTheSpawnPoint()
    {
        Drive();
        GoToSceneInGame zone = Named<GoToSceneInGame>("WorkshopZone");
        Vector3 door = zone.spawnPointReference.position;
        FreeDriveScenes.Touch(Detector, zone.GetComponent<Collider>());
        Assert.True(Engine.RunUntil(() => Active("4Workshop"), 10f));

        // The workshop door becomes the last interaction point, so the car will come back out at
        // the door.
        Assert.Equal(door, Loader.lastPointInteractionable.position);
        Assert.Equal("POI_WORKSHOP_1", Loader.currentPOIInfo.id);
        // The workshop in use is the first workshop entry of the map's POI list.
        Assert.Same(Singleton<ManagerPOIInfo>.instance.poisMap.poisWorkshopInfo[0], Singleton<ManagerPOIInfo>.instance.poisWorkshop);
    }

    [Fact]
    public void AGasStationVisitedCountsInTheExplorationProgressAndIsKept()
    {
        Drive();
        // A collider with no rigidbody that is not part of the player's car; its contact with
        // GasStation1 must not count as a visit.
        Collider trafficCar = new GameObject("TrafficCar").AddComponent<BoxCollider>();
        FreeDriveScenes.Touch(trafficCar, Named<Collider>("GasStation1"));
        FreeDriveScenes.Touch(Detector, Named<Collider>("GasStation2"));

        // Restarts the game inside the same test, so the visit must persist across a new play.
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        GameScenes.Start();
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
        Tap("UIRootMainMenu/PersistentElements/wdTopBar/wdProgress");
        Assert.Equal("1 / 2", Named<UILabel>("UIRootMainMenu/PersistentElements/pnPlayerProgress/wdProgress/wdExploration/wdGasStations/lbProgress").text);
        // Only the visit by the car's own detector counts, giving 1 of 2 gas stations, and no
        // photos are counted.
        Assert.Equal("0 / 3", Named<UILabel>("UIRootMainMenu/PersistentElements/pnPlayerProgress/wdProgress/wdExploration/wdPhotos/lbProgress").text);
    }

    [Fact]
    public void TheRadarBeepsFasterNearerTheHiddenItemAndStopsOutOfRange()
    {
        Drive();
        Transform item = Object.FindObjectOfType<RadarElement>().transform;
        AudioSource beep = Object.FindObjectOfType<RadarController>().GetComponent<AudioSource>();

        Car.transform.position = item.position + Vector3.forward * 150f;
        // Counts the beeps over 4 s with the car 150 m from the hidden item.
        int far = Beeps(beep, 4f);
        Car.transform.position = item.position + Vector3.forward * 5f;
        // One second of settling after each move, so the counts are taken at the new distance.
        Engine.Run(1f);
        int near = Beeps(beep, 4f);
        Car.transform.position = item.position + Vector3.forward * 300f;
        Engine.Run(1f);

        Assert.InRange(far, 3, 5);
        Assert.InRange(near, 14, 17);
        // At 150 m there are 3–5 beeps in 4 s, at 5 m 14–17, and at 300 m none in 3 s.
        Assert.Equal(0, Beeps(beep, 3f));
    }

    /// <summary>
    /// Counts the times the source starts playing (rising edges of isPlaying) over about seconds /
    /// DefaultDeltaTime frames. was starts from the current state, so a sound already playing at
    /// the start is not counted.
    /// </summary>
    static int Beeps(AudioSource source, float seconds)
    {
        int beeps = 0;
        bool was = source.isPlaying;
        for (float t = 0f; t < seconds; t += Engine.DefaultDeltaTime)
        {
            Engine.Frame();
            beeps += source.isPlaying && !was ? 1 : 0;
            was = source.isPlaying;
        }
        return beeps;
    }

    [Fact]
    public void BreakingAPropScoresOnceAndItComesBackToScoreAgainWhenTheCarHasLeft()
    {
        Drive();
        StuntRecorder reader = new GameObject("Reader").AddComponent<StuntRecorder>();
        // The recorder receives every stunt report from the car's detector.
        Car.aimStuntDetectReference.SetStuntReader(reader);
        BreakableProp prop = Object.FindObjectOfType<BreakableProp>();
        Vector3 near = prop.transform.position + Vector3.back * 3f;
        Car.transform.position = near;

        FreeDriveScenes.Touch(Detector, prop.myCollider);
        // A second contact straight after the first must not score again; Destroy is banked once,
        // with 10.
        FreeDriveScenes.Touch(Detector, prop.myCollider);
        Assert.Equal(new[] { 10f }, reader.Banked(StunType.Destroy));
        Assert.True(Car.breakableObjectsAudioSource.isPlaying);
        // Breaking the prop gives its pieces rigidbodies.
        Assert.NotNull(prop.pieces[0].GetComponent<Rigidbody>());

        Car.transform.position = near + Vector3.back * 100f;
        Engine.Run(1.5f);
        // With the car 100 m further away, after 1.5 s the pieces lose their rigidbodies and the
        // prop moves to CRASHABLE_OFF_LAYER.
        Assert.Null(prop.pieces[0].GetComponent<Rigidbody>());
        Assert.Equal(BreakableProp.CRASHABLE_OFF_LAYER, prop.gameObject.layer);

        Car.transform.position = near;
        FreeDriveScenes.Touch(Detector, prop.myCollider);
        // After the reset, the same prop scores another 10.
        Assert.Equal(new[] { 10f, 10f }, reader.Banked(StunType.Destroy));
    }

    [Fact]
    public void TrafficReachesFurtherWithSpeedAndTheStreetlightFollowsTheCar()
    {
        Drive();
        TSTrafficSpawner traffic = Object.FindObjectOfType<TSTrafficSpawner>();
        // The traffic spawner starts 40 units ahead of the camera on local z.
        Assert.Equal(new Vector3(0f, 0f, 40f), traffic.transform.localPosition);
        Car.carRigidbody.velocity = Car.transform.forward * Car.vehicleParentReference.topSpeed;
        Engine.Frame();
        // At the car's top speed, traffic despawns at 160.
        Assert.Equal(160f, traffic.despawnDistance);

        StreetlightController lights = Car.GetComponentInChildren<StreetlightController>();
        Transform light = lights.GetComponentInChildren<Light>(true).transform;
        StreetlightProp[] posts = { Named<StreetlightProp>("Streetlight0"), Named<StreetlightProp>("Streetlight1") };
        foreach (StreetlightProp post in posts)
        {
            // Each post becomes known to the car's streetlight controller by touching its
            // collider.
            FreeDriveScenes.Touch(lights.GetComponent<Collider>(), post.GetComponent<Collider>());
        }
        Car.transform.position = posts[1].transform.position + Vector3.left * 5f;
        Engine.Run(0.6f);
        Assert.Same(posts[1].lightTransform, light.parent);
        Car.transform.position = posts[0].transform.position + Vector3.left * 5f;
        Engine.Run(0.6f);
        // 0.6 s after the car comes within 5 m of a post, the car's light moves under that post's
        // light transform, and it follows the car back to the other post.
        Assert.Same(posts[0].lightTransform, light.parent);
    }

    [Fact]
    public void TheLampsLightAtNightAndGoOutByDay()
    {
        Drive();
        DayNightManager dayNight = Singleton<DayNightManager>.instance;
        GameObject[] lamps = Object.FindObjectOfType<LightDayNightController>().lights;

        Assert.True(Engine.RunUntil(() => dayNight.DayNight > 0.75f, 15f));
        // Past a DayNight value of 0.75 all the lamps are on, and below 0.65 they are all off;
        // each point must come within 15 s.
        Assert.True(System.Array.TrueForAll(lamps, x => x.activeSelf));
        Assert.True(Engine.RunUntil(() => dayNight.DayNight < 0.65f, 15f));
        Assert.True(System.Array.TrueForAll(lamps, x => !x.activeSelf));
    }

    [Fact]
    public void StreamingZonesLoadAroundAndAheadOfTheCarAndUnloadWhenItLeaves()
    {
        Drive();
        // At the start only the first zone is loaded.
        Assert.Equal((true, false), (ZoneLoaded("StreamingZone1"), ZoneLoaded("StreamingZone2")));

        Car.transform.position = Named<Transform>("StreamingZone2").position + Vector3.back * 150f;
        Engine.Frame();
        // 150 m before zone 2, a single frame loads zone 2 and unloads zone 1.
        Assert.Equal((false, true), (ZoneLoaded("StreamingZone1"), ZoneLoaded("StreamingZone2")));
    }

    /// <summary>
    /// Reads the private isZoneLoaded field of the named zone by reflection.
    /// </summary>
    static bool ZoneLoaded(string name) =>
        (bool)typeof(AIMStreamingZone).GetField("isZoneLoaded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Named<AIMStreamingZone>(name));

    [Fact]
    public void TheStuntDetectorReportsDriftsJumpsRollsScratchesAndSpeed()
    {
        Drive();
        StuntRecorder reader = new GameObject("Reader").AddComponent<StuntRecorder>();
        Car.aimStuntDetectReference.SetStuntReader(reader);
        Wheel wheel = Car.GetComponentInChildren<Wheel>();

        Car.carRigidbody.velocity = Car.transform.forward * 10f + Car.transform.right * 5f;
        // A second of 5 m/s sideways slip at 10 m/s forward makes a drift.
        Engine.Run(1f);
        Car.carRigidbody.velocity = Car.transform.forward * 10f;
        Engine.Run(0.1f);
        // Going straight again banks the drift with the last live value, about 11.
        Assert.Equal(reader.Live(StunType.Drift)[^1], reader.Banked(StunType.Drift)[0]);
        Assert.InRange(reader.Banked(StunType.Drift)[0], 10.5f, 11.5f);
        // 10 m/s × 3.6 = 36, the last speeding value banked.
        Assert.Equal(36f, reader.Banked(StunType.Speeding)[^1], 3);

        wheel.grounded = false;
        for (int i = 0; i < 50; i++)
        {
            // With a wheel off the ground, 50 frames of 8° each turn the car 400° about z, one
            // full roll and a bit.
            Car.transform.Rotate(0f, 0f, 8f);
            Engine.Frame();
        }
        wheel.grounded = true;
        Engine.Frame();
        // Landing banks one barrel roll and one air stunt, reported live once, with 0.8–0.85
        // banked.
        Assert.Equal(new[] { 1f }, reader.Banked(StunType.BarrelRoll));
        Assert.Single(reader.Live(StunType.Air));
        Assert.InRange(reader.Banked(StunType.Air)[0], 0.8f, 0.85f);

        // A single collision message counts as one scratch.
        Car.SendMessage("OnCollisionEnter", new Collision());
        Assert.Equal(new[] { 1f }, reader.Banked(StunType.Scratch));
    }

    [Fact]
    public void AChallengesBlipIsTheMapPointOfTheSameTypeAndId()
    {
        GameScenes.Start();
        // Only the start scene and one frame: the POI data is there without driving.
        Engine.Frame();
        ManagerPOIInfo pois = Singleton<ManagerPOIInfo>.instance;
        // A SprintChallengeInfo serves as the challenge whose type and ID are set below.
        ChallengeInfo challenge = new GameObject("Challenge").AddComponent<SprintChallengeInfo>();
        foreach (POIChallengeInfo poi in pois.poisMap.poisChallengeInfo)
        {
            challenge.challengeType = poi.challengeType;
            challenge.challengeID = poi.challengeID;
            // For each challenge POI, a challenge with the same type and ID maps back to that very
            // instance.
            Assert.Same(poi, pois.GetBlipChallenge(challenge));
        }
        challenge.challengeID = -1;
        // An ID of -1 matches no POI, and the result is null.
        Assert.Null(pois.GetBlipChallenge(challenge));
    }

    [Fact]
    public void OnASecondDriveTheLampsFindTheDayNightManagerAgain()
    {
        Drive();
        Tap("wdPauseButton");
        Tap("btnMenu");
        Assert.True(Engine.RunUntil(() => Active("1MainMenu"), 10f));
        GoToGame();
        // After menu and back, the singleton is set again, and the second load logs no exception.
        Assert.NotNull(Singleton<DayNightManager>.instance);
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }

    [Fact]
    public void TheBackKeyInTheWorkshopRunsNoBackActionOfTheGameScene()
    {
        Drive();
        FreeDriveScenes.Touch(Detector, Named<Collider>("WorkshopZone"));
        Assert.True(Engine.RunUntil(() => Active("4Workshop"), 10f));
        // Escape in the workshop must not run a back action left behind by the game scene, which
        // would log an exception.
        Press(KeyCode.Escape);
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }
}
