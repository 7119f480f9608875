/*
 * Sets up free driving. AddFreeDrive builds one POIsMap and shares it with the scene, POI-info and
 * player-progress managers. It gives the car loader one prefab per id in CarIds and registers
 * builders for the game, city and map scenes by name. The city and map builders capture that same
 * map instance, so zones, gas stations and blips use the positions the managers hold. The
 * FreeDrive builders create objects and components in code, link them through public fields, reach
 * private fields by reflection through SetField, and hook buttons and tweens to methods by name.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Free drive and the world: the managers of the car to drive, the points of interest and the
/// exploration progress; the game scene ("2Game": the game logic, its HUD and pause panel, the
/// touch controls, the spawn point), the city it loads on top ("2GameCity": traffic, gas stations,
/// garage, workshop and store zones, a breakable prop, a hidden radar item, a missions' jump zone
/// of each trigger type, streetlights, the out-of-bounds guard, streaming zones) and the map
/// ("MapAditive"). Art is blank.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// The city is registered under this name, and the game scene lists it as its additive scene;
    /// both read this one constant.
    /// </summary>
    public const string CityScene = "2GameCity";

    /// <summary>The ids of the cars of the economy data, one car prefab each.</summary>
    public static readonly int[] CarIds = { 1, 2, 3, 14 };

    /// <summary>
    /// ManagerScenes must already be on the managers object, since GetComponent returns null
    /// otherwise and the assignment would throw. The single POIsMap made here is shared by
    /// reference with every user below.
    /// </summary>
    static partial void AddFreeDrive(GameObject managers)
    {
        POIsMap poisMap = FreeDrive.PoisMap();
        managers.GetComponent<ManagerScenes>().poisMap = poisMap;

        ManagerCarLoader carLoader = managers.AddComponent<ManagerCarLoader>();
        // ConvertAll keeps the order of CarIds, so carPrefabs[0] is the CarStatus of car 1 and
        // carPrefabs[3] that of car 14.
        carLoader.carPrefabs = System.Array.ConvertAll(CarIds, FreeDrive.CarPrefab);

        ManagerPOIInfo poiInfo = managers.AddComponent<ManagerPOIInfo>();
        poiInfo.poisMap = poisMap;
        // Index 0 is the only garage and the first of the two workshops that PoisMap adds; an
        // empty list would throw here.
        poiInfo.poisGarage = poisMap.poisGarageInfo[0];
        poiInfo.poisWorkshop = poisMap.poisWorkshopInfo[0];

        ManagerPlayerProgress progress = managers.AddComponent<ManagerPlayerProgress>();
        progress.gasStations = managers.AddComponent<GasStations>();
        // Adds one GasStationInfo per map station, carrying the same id: POI_GASSTATION_1 and
        // POI_GASSTATION_2.
        foreach (POIGasStationInfo station in poisMap.poisGasStationInfo)
        {
            progress.gasStations.gasStationInfos.Add(new GasStationInfo { id = station.id });
        }

        // The city and map lambdas capture poisMap, so whenever those scenes are built they use
        // the instance the managers hold.
        Engine.RegisterScene("2Game", FreeDrive.BuildGame);
        Engine.RegisterScene(CityScene, () => FreeDrive.BuildCity(poisMap));
        Engine.RegisterScene("MapAditive", () => FreeDrive.BuildMap(poisMap));
    }

    /// <summary>What the free-drive scenes and the car prefab held.</summary>
    public static class FreeDrive
    {
        /// <summary>
        /// The number of posts BuildCity places; it also sizes the lamp controller's lights array.
        /// </summary>
        public const int StreetlightCount = 2;

        /// <summary>A day and a night last 2π / DayNightSpeed seconds.</summary>
        public const float DayNightSpeed = 2f;

        /// <summary>The layer of the city's streaming zones, which the car's streamer looks for.</summary>
        public const string StreamingLayer = "Streaming";

        /// <summary>
        /// Both Child overloads forward to CarsParts.Child, so children here are made the same way
        /// as in the car-parts code.
        /// </summary>
        public static T Child<T>(GameObject parent, string name) where T : Component => CarsParts.Child<T>(parent, name);

        public static GameObject Child(GameObject parent, string name) => CarsParts.Child(parent, name);

        /// <summary>Sets a private field as the inspector does.</summary>
        static void SetField(object target, string name, object value)
        {
            // GetType gives the runtime type, and GetField with Instance and NonPublic finds
            // private fields declared on that type but not those of its base classes. An unknown
            // name yields null, and the SetValue call then throws a NullReferenceException.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        static T Poi<T>(string id, Vector3 position, Vector3 spawnPoint) where T : POIInfo, new()
        {
            // Every POI starts with no rotation; its spawn point is a separate position given by
            // the caller.
            return new T { id = id, position = position, spawnPoint = spawnPoint, rotation = Quaternion.identity };
        }

        public static POIsMap PoisMap()
        {
            // A runtime instance, not a saved asset, holding one garage, two workshops and two gas
            // stations. Each spawn point sits 10 units from its POI toward the origin: the garage
            // at z -40 spawns at z -30, and the workshops at x ±120 spawn at x ±110.
            POIsMap map = ScriptableObject.CreateInstance<POIsMap>();
            map.name = "POIsMap";
            map.poisGarageInfo.Add(Poi<POIGarageInfo>("POI_GARAGE_1", new Vector3(0f, 0f, -40f), new Vector3(0f, 0f, -30f)));
            map.poisWorkshopInfo.Add(Poi<POIWorkshopInfo>("POI_WORKSHOP_1", new Vector3(120f, 0f, 0f), new Vector3(110f, 0f, 0f)));
            map.poisWorkshopInfo.Add(Poi<POIWorkshopInfo>("POI_WORKSHOP_2", new Vector3(-120f, 0f, 0f), new Vector3(-110f, 0f, 0f)));
            for (int i = 1; i <= 2; i++)
            {
                // Stations run up the z axis 100 apart. i = 1 gives position (0, 0, 100) and spawn
                // (0, 0, 90); i = 2 gives (0, 0, 200) and spawn (0, 0, 190).
                POIGasStationInfo station = Poi<POIGasStationInfo>("POI_GASSTATION_" + i, new Vector3(0f, 0f, 100f * i), new Vector3(0f, 0f, 100f * i - 10f));
                station.number = i;
                map.poisGasStationInfo.Add(station);
            }
            return map;
        }

        /// <summary>
        /// A car: rigidbody, vehicle with engine, gearbox and a wheel, its engine sound, its paint on
        /// named renderers, the car's hub (CarStatus), its exterior camera (the main camera) and
        /// interior camera, stunt detector, respawn, the bits it sheds in a crash, the crash detector
        /// that breaks props, the trigger that finds the streetlights near it, and the streamer that
        /// loads the city's zones around it.
        /// </summary>
        public static CarStatus CarPrefab(int id)
        {
            // The car's CarStatus is read from what Engine.BuildPrefab returns, and that is what
            // the car loader stores.
            return Engine.BuildPrefab(() =>
            {
                GameObject car = new GameObject("Car" + id);
                Rigidbody body = car.AddComponent<Rigidbody>();
                VehicleParent vehicle = car.AddComponent<VehicleParent>();
                // CarStatus later takes this root AudioSource for breakable-object sounds.
                // GetComponent on the root finds it because the six sound sources sit on the Sound
                // child.
                car.AddComponent<AudioSource>();

                GasMotor engine = Child<GasMotor>(car, "Engine");
                // A linear torque curve from 0 at 0 to 1 at 7.
                engine.torqueCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(7f, 1f));
                GearboxTransmission gearbox = Child<GearboxTransmission>(car, "Transmission");
                // Seven gears in order: ratio -3, then 0, then 4, 3, 2, 1.4 and 1.
                gearbox.gears = new[] { new Gear { ratio = -3f }, new Gear { ratio = 0f }, new Gear { ratio = 4f }, new Gear { ratio = 3f }, new Gear { ratio = 2f }, new Gear { ratio = 1.4f }, new Gear { ratio = 1f } };
                engine.transmission = gearbox;
                // Drive passes from the engine to a DriveForce on the gearbox, then from the
                // gearbox to a DriveForce on the single wheel. Each stage's outputDrives array
                // names the next stage's input.
                engine.outputDrives = new[] { gearbox.gameObject.AddComponent<DriveForce>() };
                Suspension suspension = Child<Suspension>(car, "Wheel");
                suspension.wheel = suspension.gameObject.AddComponent<Wheel>();
                gearbox.outputDrives = new[] { suspension.gameObject.AddComponent<DriveForce>() };

                // The sound controller reads the vehicle, engine and gearbox. Each of its six
                // clips gets its own AudioSource on the Sound child, paired field by field.
                SoundController sound = Child<SoundController>(car, "Sound");
                sound.vehicleParent = vehicle;
                sound.engine = engine;
                sound.gearBoxTransmission = gearbox;
                sound.engineThrottle = AudioClip.Create("engine_throttle", 2f);
                sound.engineNoThrottle = AudioClip.Create("engine_no_throttle", 2f);
                sound.startEngine = AudioClip.Create("engine_start", 1f);
                sound.brakeNoise = AudioClip.Create("brake_noise", 1f);
                sound.shiftTrigger = AudioClip.Create("shift", 0.3f);
                sound.wind = AudioClip.Create("wind", 2f);
                sound.engineThrottleSource = sound.gameObject.AddComponent<AudioSource>();
                sound.engineNoThrottleSource = sound.gameObject.AddComponent<AudioSource>();
                sound.startEngineSource = sound.gameObject.AddComponent<AudioSource>();
                sound.brakeNoiseSource = sound.gameObject.AddComponent<AudioSource>();
                sound.shiftTriggerSource = sound.gameObject.AddComponent<AudioSource>();
                sound.windSource = sound.gameObject.AddComponent<AudioSource>();

                CarStatus status = car.AddComponent<CarStatus>();
                status.carID = id;
                status.dummy = false;
                status.carRigidbody = body;
                status.vehicleParentReference = vehicle;
                status.breakableObjectsAudioSource = car.GetComponent<AudioSource>();
                status.mobileImputGet = car.AddComponent<VehicleAxesMobileInput>();
                status.carColorApplyConfiguration = CarsParts.Paint(car);
                status.aimStuntDetectReference = car.AddComponent<AIMStuntDetect>();
                status.reSpawnBehaviour = car.AddComponent<AxesRepositionCarBehaviour>();

                status.carExterior = Child(car, "Exterior").transform;
                status.carInterior = Child(car, "Interior").transform;
                status.cameraTransformFollow = Child(car, "CameraFollow").transform;
                // The follow point is 1 unit up. The reset point and the exterior camera pivot
                // both sit 2 up and 6 back along -z, so the camera starts where a reset puts it.
                status.cameraTransformFollow.localPosition = new Vector3(0f, 1f, 0f);
                status.cameraResetTransform = Child(car, "CameraReset").transform;
                status.cameraResetTransform.localPosition = new Vector3(0f, 2f, -6f);

                status.exteriorCameraSystem = Child(car, "ExteriorCameraSystem");
                status.cameraPivot = Child(status.exteriorCameraSystem, "CameraPivot").transform;
                status.cameraPivot.localPosition = new Vector3(0f, 2f, -6f);
                Camera exterior = Child<Camera>(status.cameraPivot.gameObject, "ExteriorCamera");
                // With the built-in MainCamera tag, Camera.main returns this camera while the car
                // exists.
                exterior.tag = "MainCamera";
                exterior.gameObject.AddComponent<VehicleAxesCameraController>().mode = VehicleAxesCameraController.CamModes.third;
                exterior.gameObject.AddComponent<CameraTransition>();
                status.cameraReference = exterior;
                // exteriorCamera and interiorCamera are private on CarStatus, so they are set
                // through SetField; cameraReference holds the same exterior camera publicly.
                SetField(status, "exteriorCamera", exterior);

                status.interiorCameraSystem = Child(car, "InteriorCameraSystem");
                status.interiorCameraPivot = status.interiorCameraSystem.transform;
                // The interior camera system is its own pivot, placed 0.4 along -x and 1.1 up.
                status.interiorCameraSystem.transform.localPosition = new Vector3(-0.4f, 1.1f, 0f);
                SetField(status, "interiorCamera", Child<Camera>(status.interiorCameraSystem, "InteriorCamera"));

                ParticleSystem crash = Child<ParticleSystem>(car, "CrashParticles");
                // MainModule is a struct, but its setters write through to the particle system, so
                // turning off playOnAwake on this copy takes effect.
                ParticleSystem.MainModule crashMain = crash.main;
                crashMain.playOnAwake = false;
                status.crashParticles = crash.gameObject.AddComponent<RubbishParticles>();
                status.crashParticles.particles = new[] { crash };

                // A 2 × 1.5 × 4.5 trigger box on the crash-detector layer. The breakable prop in
                // BuildCity sits on the crash-off layer, and its pieces on the crash-on layer.
                BoxCollider detector = Child<BoxCollider>(car, "CrashDetector");
                detector.isTrigger = true;
                detector.size = new Vector3(2f, 1.5f, 4.5f);
                detector.gameObject.layer = BreakableProp.CRASHABLE_DETECTOR_LAYER;

                GameObject streetlights = Child(car, "Streetlights");
                // A 40-unit trigger sphere, with the controller's checkTime set to 0.5. With posts
                // at (10, 0, 0) and (10, 0, 30), a car at the origin is 10 from the first and
                // about 31.6 from the second, so both are within reach.
                SphereCollider reach = streetlights.AddComponent<SphereCollider>();
                reach.isTrigger = true;
                reach.radius = 40f;
                StreetlightController streetlightController = streetlights.AddComponent<StreetlightController>();
                SetField(streetlightController, "checkTime", 0.5f);
                SetField(streetlightController, "light", Child<Light>(streetlights, "StreetLight").transform);

                AIMStreamer streamer = Child<AIMStreamer>(car, "Streamer");
                // The streaming bubble is centred on the car root and looks for the Streaming
                // layer, the same layer BuildCity gives its streaming zones.
                streamer.bubbleCenter = car.transform;
                streamer.streamingLayerName = StreamingLayer;
                return car;
            }).GetComponent<CarStatus>();
        }

        /// <summary>
        /// The game scene. Scene2GameLogic comes first, so that it hides the UI before the UI wakes.
        /// The pause panel holds its continue, menu and map buttons.
        /// </summary>
        public static void BuildGame()
        {
            Scene2GameLogic logic = new GameObject("Scene2GameLogic").AddComponent<Scene2GameLogic>();
            logic.spawnPoint = new GameObject("SpawnPoint").transform;
            logic.targetMap = new GameObject("TargetMap").AddComponent<TargetMap>();
            // Names the city as the game's additive scene, through the same constant that
            // registers the city builder.
            logic.AditiveScenes = new[] { CityScene };

            GameObject input = new GameObject("VehicleInput");
            input.AddComponent<MobileInput>();
            DriveInput driveInput = input.AddComponent<DriveInput>();
            // MobileInput, DriveInput and VehicleAxesInput share one object. The HUD's pedal and
            // arrow buttons call DriveInput, and the logic keeps VehicleAxesInput.
            logic.vehicleAxesInput = input.AddComponent<VehicleAxesInput>();

            GameObject missions = new GameObject("MissionRecorder");
            missions.AddComponent<MissionRecorder>();
            missions.AddComponent<StuntReaderFreeMode>();
            // With DayNightSpeed at 2, a full cycle lasts 2π / 2 = π, about 3.14 seconds.
            new GameObject("DayNight").AddComponent<DayNightManager>().speed = DayNightSpeed;

            GUIControllerGame gui = new GameObject("UIRoot2Game").AddComponent<GUIControllerGame>();
            logic.uiRoot2Game = gui.gameObject.AddComponent<UIRoot>();
            Camera uiCamera = Child<Camera>(gui.gameObject, "Camera");
            uiCamera.orthographic = true;
            // An orthographic UI camera one unit back along -z from the UI root.
            uiCamera.transform.localPosition = Vector3.back;
            uiCamera.gameObject.AddComponent<UICamera>();
            logic.pnEntryPoints = Child(gui.gameObject, "pnEntryPoints").transform;
            logic.pnLoadingCanvas = Child(gui.gameObject, "pnLoadingCanvas");
            // The loading canvas starts inactive, as do the persistent elements, pause panel and
            // settings panel further down.
            logic.pnLoadingCanvas.SetActive(false);

            logic.pnHud = Child<UIPanel>(gui.gameObject, "pnHUD_2");
            // The HUD must exist before the steering wheel lookup below and before BuildTopBar,
            // which reads gui.guiWdHUD.
            gui.guiWdHUD = BuildHud(logic.pnHud.gameObject, gui, driveInput);
            // Passing true also searches inactive children, so the wheel built in BuildHud is
            // found whether or not it is showing.
            logic.vehicleAxesInput.steeringWheel = gui.guiWdHUD.GetComponentInChildren<CarSteeringWheel>(true);
            RewardsParts.BuildGame(gui.gameObject, logic.pnHud.gameObject);

            // The persistent elements must exist before BuildTopBar, which builds the top bar on
            // them.
            gui.persistenElements = Child(gui.gameObject, "PersistentElements");
            gui.persistenElements.SetActive(false);
            gui.guiPnPause = Child<GUIPnPause>(gui.gameObject, "pnPause_10");
            gui.guiPnPause.guiControllerGame = gui;
            GameObject wdPause = Child(gui.guiPnPause.gameObject, "wdPause");
            Child(wdPause, "wdOffer");
            gui.guiPnPause.wdGachaNotification = Child<UIWidget>(wdPause, "wdGachaNotification");
            Button(Child(wdPause, "btnContinue"), gui.guiPnPause, "Continue");
            Button(Child(wdPause, "btnMenu"), gui.guiPnPause, "BackToMenu");
            Button(Child(wdPause, "btnMap"), gui.guiPnPause, "Map");
            gui.guiPnPause.guiWdTopBar = BuildTopBar(gui);
            gui.guiPnPause.gameObject.SetActive(false);

            gui.pnSettings = Child<UIPanel>(gui.gameObject, "pnSettings");
            // Settings.Widgets fills the panel before it is hidden.
            Settings.Widgets(gui.pnSettings.gameObject);
            gui.pnSettings.gameObject.SetActive(false);
        }

        /// <summary>
        /// The HUD and its buttons: pause, camera, the car button with its window (whose fade ends
        /// in DisableCarSettings), respawn, the radar that opens the map, and the arrows and pedals
        /// (pressed and released).
        /// </summary>
        static GUIWdHUD BuildHud(GameObject pnHud, GUIControllerGame gui, DriveInput driveInput)
        {
            GUIWdHUD hud = pnHud.AddComponent<GUIWdHUD>();
            hud.guiControllerGame = gui;
            hud.wdPauseButton = Child<UIWidget>(pnHud, "wdPauseButton");
            // Pause goes to the game controller, not to the HUD.
            Button(hud.wdPauseButton.gameObject, gui, "OnPause");
            Button(Child(pnHud, "wdCameraButton"), hud, "SwitchCamera");
            GameObject carButton = Child(pnHud, "wdCarButton");
            Button(carButton, hud, "ShowCarSettings");
            hud.icCar = Child<UILabel>(carButton, "icCar");
            hud.icRing = Child<UILabel>(carButton, "icRing");
            hud.spCarShadow = Child<UISprite>(carButton, "spCarShadow");
            Tween<TweenColor>(hud.icCar.gameObject);
            Tween<TweenColor>(hud.icRing.gameObject);
            Tween<TweenAlpha>(hud.spCarShadow.gameObject);
            hud.wdCarSettings = Child<UIWidget>(pnHud, "wdCarSettings");
            // The car settings window starts inactive. Its alpha tween runs from 0 and, when it
            // finishes, calls DisableCarSettings on the HUD.
            hud.wdCarSettings.gameObject.SetActive(false);
            TweenAlpha fade = Tween<TweenAlpha>(hud.wdCarSettings.gameObject);
            fade.from = 0f;
            fade.onFinished.Add(new EventDelegate(hud, "DisableCarSettings"));
            hud.wdPhotoButton = Child<UIWidget>(pnHud, "wdPhotoButton");
            hud.spGearFill = Child<UISprite>(pnHud, "spGearFill");
            hud.lbSpeed = Child<UILabel>(pnHud, "lbSpeed");
            hud.lbGear = Child<UILabel>(pnHud, "lbGear");
            hud.lbUnit = Child<UILabel>(pnHud, "lbUnit");
            hud.wdTopNotification = Child<UIWidget>(pnHud, "wdTopNotification");
            hud.lbTopNotification = Child<UILabel>(hud.wdTopNotification.gameObject, "lbTopNotification");
            hud.wdBotNotification = Child<UIWidget>(pnHud, "wdBotNotification");
            hud.wdPauseNotification = Child<UIWidget>(pnHud, "wdPauseNotification");
            hud.lbPausenotificacion = Child<UILabel>(hud.wdPauseNotification.gameObject, "lbPausenotificacion");

            GUICarDriveController controls = Child<GUICarDriveController>(pnHud, "wdControls");
            controls.wdArrows = Child<UIWidget>(controls.gameObject, "wdArrows");
            // Each control's button is named btn plus the control and calls DriveInput methods
            // named after it. For example, btnGas calls GasButtonPress on press and
            // GasButtonRelease on release.
            foreach (string control in new[] { "Gas", "Brake", "HandBrake", "DirLeft", "DirRight" })
            {
                // The pedals sit beside the arrows and the steering wheel, so every steering mode has them.
                GameObject parent = control.StartsWith("Dir") ? controls.wdArrows.gameObject : controls.gameObject;
                UIEventTrigger trigger = Child<UIEventTrigger>(parent, "btn" + control);
                trigger.onPress.Add(new EventDelegate(driveInput, control + "ButtonPress"));
                trigger.onRelease.Add(new EventDelegate(driveInput, control + "ButtonRelease"));
            }
            controls.wdSteeringWheel = Child<UIWidget>(controls.gameObject, "wdSteeringWheel");
            // This CarSteeringWheel is the one BuildGame later hands to VehicleAxesInput.
            controls.wdSteeringWheel.gameObject.AddComponent<CarSteeringWheel>();

            GUIRespawnCar respawn = Child<GUIRespawnCar>(pnHud, "wdRespawn");
            respawn.reSpawnButton = Child<UIWidget>(respawn.gameObject, "btnRespawn");
            // The respawn button starts hidden; its fade and scale tweens and the fade of the
            // whole widget are added stopped.
            respawn.reSpawnButton.gameObject.SetActive(false);
            Button(respawn.reSpawnButton.gameObject, respawn, "ReSpawnPlayerCar");
            respawn.tweenAlpha = Tween<TweenAlpha>(respawn.gameObject);
            respawn.tweenAlphaIcon = Tween<TweenAlpha>(respawn.reSpawnButton.gameObject);
            respawn.tweenScale = Tween<TweenScale>(respawn.reSpawnButton.gameObject);

            RadarController radar = Child<RadarController>(pnHud, "wdRadar");
            radar.isAvailableInGame = true;
            // A linear frequency curve from 0 at 0 to 1 at 4; the beep clip goes on the radar's
            // own AudioSource.
            radar.frequencyCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(4f, 1f));
            radar.gameObject.AddComponent<AudioSource>().clip = AudioClip.Create("radar_beep", 0.05f);
            radar.radarOutiline = Child<Text>(radar.gameObject, "radarOutline");
            radar.radarShine = Child<UISprite>(radar.gameObject, "radarShine");
            hud.radarController = radar;
            // Clicking the radar opens the map through the HUD.
            Button(radar.gameObject, hud, "MapFromRadar");
            return hud;
        }

        /// <summary>A tween as the prefab holds it: stopped until the code plays it.</summary>
        static T Tween<T>(GameObject go) where T : UITweener => RewardsParts.Tween<T>(go);

        /// <summary>
        /// The pause's top bar, the main menu's one on the persistent elements (so it stays while
        /// the pause panel hides), hidden; and the HUD's missions panel that opens its missions.
        /// </summary>
        static GUIWdTopBar BuildTopBar(GUIControllerGame gui)
        {
            GUIWdTopBar bar = CarsParts.TopBar(gui.persistenElements);
            bar.gameObject.SetActive(false);
            MissionsParts.GamePanel(gui.guiWdHUD.gameObject, bar);
            return bar;
        }

        /// <summary>
        /// Builds a trigger cube centred on position with sides of length size; size 10 reaches 5
        /// units each way. It returns the collider so callers can add components to its object.
        /// </summary>
        static BoxCollider Zone(GameObject go, Vector3 position, float size)
        {
            go.transform.position = position;
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = Vector3.one * size;
            return box;
        }

        /// <summary>
        /// A 10-unit trigger at the POI's position that leads to the given main scene. Its
        /// SpawnPoint child is moved in world space to the POI's spawn point, for example (0, 0,
        /// -30) for the garage.
        /// </summary>
        static GoToSceneInGame SceneZone(string name, MainScene scene, POIInfo poi)
        {
            GameObject go = new GameObject(name);
            Zone(go, poi.position, 10f);
            GoToSceneInGame zone = go.AddComponent<GoToSceneInGame>();
            zone.mainScene = scene;
            zone.spawnPointReference = Child(go, "SpawnPoint").transform;
            zone.spawnPointReference.position = poi.spawnPoint;
            return zone;
        }

        /// <summary>
        /// The city loaded on top of the game scene, once the car is there.
        /// </summary>
        public static void BuildCity(POIsMap poisMap)
        {
            GameObject traffic = new GameObject("Traffic");
            TSTrafficSpawner spawner = Child<TSTrafficSpawner>(traffic, "TrafficSpawner");
            // The launcher and the speed behaviour share the one spawner child, whose transform
            // also serves as the pivot. The velocity curve is linear from 0 to 1.
            TrafficLauncher launcher = traffic.AddComponent<TrafficLauncher>();
            launcher.trafficSpawnerLow = spawner;
            TrafficSpawnerSpeedBehaviour speed = traffic.AddComponent<TrafficSpawnerSpeedBehaviour>();
            speed.trafficSpawner = spawner;
            speed.trafficSpawnerPivot = spawner.transform;
            speed.velocityCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));

            // Each station becomes a 10-unit trigger at its POI position, named after its number
            // (GasStation1, GasStation2) and holding its POI info.
            foreach (POIGasStationInfo station in poisMap.poisGasStationInfo)
            {
                GameObject go = new GameObject("GasStation" + station.number);
                Zone(go, station.position, 10f);
                go.AddComponent<POIGasStation>().poiInfo = station;
                go.AddComponent<GasStationTrigger>();
            }
            // Only the first garage and the first workshop get zones. The car store's POI is made
            // here rather than in the POIsMap, so the managers and the map have no car store
            // entry.
            SceneZone("GarageZone", MainScene.MAIN_MENU, poisMap.poisGarageInfo[0]).gameObject.AddComponent<POIGarage>().poiInfo = poisMap.poisGarageInfo[0];
            SceneZone("WorkshopZone", MainScene.WORKSHOP, poisMap.poisWorkshopInfo[0]).gameObject.AddComponent<POIWorkshop>().poiInfo = poisMap.poisWorkshopInfo[0];
            POICarStoreInfo store = Poi<POICarStoreInfo>("POI_CARSTORE_1", new Vector3(0f, 0f, -120f), new Vector3(0f, 0f, -110f));
            SceneZone("CarStoreZone", MainScene.CAR_STORE, store).gameObject.AddComponent<POICarStore>().poiInfo = store;

            BuildBreakableProp(new Vector3(0f, 0f, 20f));
            new GameObject("HiddenItem").AddComponent<RadarElement>().transform.position = new Vector3(150f, 0f, 0f);
            // One jump per MissionTriggerType value, placed along z by its numeric value: 0 lands
            // at (60, 0, 0) and 1 at (60, 0, 60). The trigger child and the behaviour point at
            // each other.
            foreach (MissionTriggerType type in System.Enum.GetValues(typeof(MissionTriggerType)))
            {
                MissionTriggerBehaviour jump = new GameObject("Jump" + type).AddComponent<MissionTriggerBehaviour>();
                jump.missionTriggerType = type;
                jump.triggerReference = Zone(Child(jump.gameObject, "Trigger"), new Vector3(60f, 0f, 60f * (int)type), 10f).gameObject.AddComponent<MissionTriggerChild>();
                jump.triggerReference.triggerBehaviour = jump;
            }

            LightDayNightController lamps = new GameObject("Lamps").AddComponent<LightDayNightController>();
            lamps.lights = new GameObject[StreetlightCount];
            for (int i = 0; i < StreetlightCount; i++)
            {
                GameObject post = new GameObject("Streetlight" + i);
                // The Streetlight tag must be defined in the project, since assigning an undefined
                // tag throws.
                post.tag = "Streetlight";
                // Posts stand at x 10, 30 apart along z: (10, 0, 0) and (10, 0, 30). Each light
                // point is 6 up, and each post's Glow child fills the lamp list at the post's
                // index.
                post.transform.position = new Vector3(10f, 0f, 30f * i);
                post.AddComponent<BoxCollider>();
                StreetlightProp prop = post.AddComponent<StreetlightProp>();
                prop.lightTransform = Child(post, "LightPoint").transform;
                prop.lightTransform.localPosition = Vector3.up * 6f;
                lamps.lights[i] = Child(post, "Glow");
            }

            // A 50-unit trigger far out at (1000, 0, 1000) holding the CarLifeGuard.
            Zone(new GameObject("CarLifeGuard"), new Vector3(1000f, 0f, 1000f), 50f).gameObject.AddComponent<CarLifeGuard>();

            // Streaming zones: one around the garage, one far to the north-west.
            Vector3[] zones = { poisMap.poisGarageInfo[0].position, new Vector3(-500f, 0f, 500f) };
            for (int i = 0; i < zones.Length; i++)
            {
                GameObject zone = new GameObject("StreamingZone" + (i + 1));
                // NameToLayer returns -1 when no layer has this name, so the project must define a
                // Streaming layer.
                zone.layer = LayerMask.NameToLayer(StreamingLayer);
                Zone(zone, zones[i], 40f);
                // Each zone is a 40-unit trigger whose zoneName equals its object name,
                // StreamingZone1 and then StreamingZone2.
                zone.AddComponent<AIMStreamingZone>().zoneName = zone.name;
            }
        }

        static void BuildBreakableProp(Vector3 position)
        {
            GameObject go = new GameObject("BreakableProp");
            // The root is on the crash-off layer while its two pieces, at local heights 0 and 1,
            // go on the crash-on layer, each linked back to the prop.
            go.layer = BreakableProp.CRASHABLE_OFF_LAYER;
            go.transform.position = position;
            BoxCollider collider = go.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            BreakableProp prop = go.AddComponent<BreakableProp>();
            prop.myCollider = collider;
            prop.scoreBreakableProp = go.AddComponent<ScoreBreakableProp>();
            prop.soundBreakableProp = go.AddComponent<SoundBreakableProp>();
            prop.soundBreakableProp.clip = AudioClip.Create("prop_break", 0.5f);
            go.AddComponent<BreakablePropValue>();
            prop.pieces = new BreakablePropChild[2];
            for (int i = 0; i < prop.pieces.Length; i++)
            {
                prop.pieces[i] = Child<BreakablePropChild>(go, "Piece" + i);
                prop.pieces[i].transform.localPosition = Vector3.up * i;
                prop.pieces[i].gameObject.layer = BreakableProp.CRASHABLE_ON_LAYER;
                prop.pieces[i].parentBreakableProp = prop;
            }
        }

        /// <summary>
        /// The full map: the map texture the player pans and zooms, its centre (target), the
        /// player's blinking marker, the blips of the garages, the panel controller and the close button.
        /// </summary>
        public static void BuildMap(POIsMap poisMap)
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            Transform target = new GameObject("MapTarget").transform;

            GameObject canvas = new GameObject("MapCanvas", typeof(RectTransform));
            GUIPnMapController controller = canvas.AddComponent<GUIPnMapController>();

            GameObject mapObject = new GameObject("Map", typeof(RectTransform));
            mapObject.transform.SetParent(canvas.transform, false);
            Minimap map = mapObject.AddComponent<Minimap>();
            map.target = target;
            map.zoomLevel = 1f;
            map.guiPnMapController = controller;
            // The map texture is a 2048-square rect, used both as the texture and as its rect
            // transform. The focused point is a 1-unit rect with a blip.
            map.mapTexture = RectChild(mapObject, "MapTexture", 2048f);
            map.mapTextureRectTransform = map.mapTexture;
            map.focusedPoint = RectChild(mapObject, "FocusedPoint", 1f).gameObject.AddComponent<Blip1>();
            // The close button calls ExecuteBackButtonAction on the BackButton singleton rather
            // than on the map controller.
            Button(Child<UIWidget>(canvas, "btnCloseMap").gameObject, Singleton<BackButton>.instance, "ExecuteBackButtonAction");

            GameObject me = RectChild(mapObject, "MyPosition", 32f).gameObject;
            me.AddComponent<Blip1>();
            controller.myPosition = me.AddComponent<MyPosition>();
            controller.myPosition.icon = Child<Text>(me, "icon");
            controller.myPosition.background = Child<Text>(me, "background");

            // The blips container is 2048 square like the map texture. Each garage blip is a
            // 32-unit rect named by its POI id, with that id on BlipInfo and the POI's world
            // position on Blip1.
            BlipsControllerMap blips = RectChild(mapObject, "Blips", 2048f).gameObject.AddComponent<BlipsControllerMap>();
            controller.myPosition.blipsMapController = blips;
            foreach (POIInfo poi in poisMap.poisGarageInfo)
            {
                GameObject blip = RectChild(blips.gameObject, poi.id, 32f).gameObject;
                blip.AddComponent<BlipInfo>().id = poi.id;
                blip.AddComponent<Blip1>().position = poi.position;
            }
        }

        static RectTransform RectChild(GameObject parent, string name, float size)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            // Parenting with worldPositionStays false keeps the child's local layout relative to
            // the parent.
            go.transform.SetParent(parent.transform, false);
            // The cast holds because the object was created with a RectTransform, which takes the
            // place of its plain Transform.
            RectTransform rect = (RectTransform)go.transform;
            rect.sizeDelta = new Vector2(size, size);
            return rect;
        }
    }
}
