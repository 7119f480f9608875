/*
 * Checks through the real game that settings, audio, editor tools, photo mode and driving sounds
 * do what the player sees. Most classes build on SettingsScenes. Their constructors either start
 * the game to the main menu or drive into the city, so every test opens on a ready scene, and
 * Restart reloads on the same saved data. Settings are changed by tapping named UI objects and are
 * checked on the settings singleton, the audio mixer's decibel values and the log.
 * EditorToolsTests instead builds small NGUI widgets by hand and runs the tools' context-menu
 * methods through reflection, then reads the meshes they create.
 */
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;
using static SettingsScenes;

/// <summary>Job 29: each setting is changed from the settings panel, changes what the game uses and is kept after a restart.</summary>
public class SettingsTests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins at a freshly started main
    /// menu.
    /// </summary>
    public SettingsTests() => StartGame();

    [Fact]
    public void EverySettingChangedFromTheSettingsPanelIsKeptOverARestart()
    {
        OpenSettings();
        // Each row is tapped once to move it off its starting value. The notifications row opens a
        // confirmation whose Yes is tapped next, and the calibrate row opens the calibration panel
        // used below.
        foreach (string row in new[] { "wdQuality", "wdUnits", "wdCarCamera", "wdDriveControl/STEERING_WHEEL", "wdLanguage", "wdNotifications", "pnDisableNotifications/btnYes", "wdCalibrate" })
        {
            Tap(SettingsPanel + row);
        }
        Slider("wdMUSIC").value = 0.5f;
        // Calibration starts at an x of 0.1, and the tilt then moves to 0.3 for 0.6 seconds. The
        // calibration kept after the restart is 0.3, the later value.
        Input.acceleration = new Vector3(0.1f, 0f, -1f);
        Tap(SettingsPanel + "pnCalibrate/wdButtons/btnCalibrate");
        Input.acceleration = new Vector3(0.3f, 0f, -1f);
        Engine.Run(0.6f);
        Tap(SettingsPanel + "pnCalibrate/btnClose");

        Assert.Null(GameObject.Find(SettingsPanel + "pnCalibrate"));
        Assert.True(TireMarkCreate.disableOnStart);
        // In miles per hour, 10 m/s is about 22.37, shown as "22 mph".
        Assert.Equal("22 mph", Converter.MSToCurrentUnits(10f, true));
        Assert.Equal("ES", Localization.language);
        // A music slider at 0.5 sets the mixer's music group to -40 dB.
        Assert.Equal(-40f, MixerDb(ManagerAudio.MUSIC_VOLUME));
        Restart();
        // All seven settings are compared as one tuple, so any one of them lost in the restart
        // fails the test.
        Assert.Equal((Quality.LOW, Units.MPH, CarCamera.INNER_CAMERA, DriveControl.STEERING_WHEEL, Languages.ES, false, 0.3f),
            (Settings.quality, Settings.units, Settings.carCamera, Settings.driveControl, Settings.language, Settings.enabledNotifications, Settings.calibrate));
        Assert.True(TireMarkCreate.disableOnStart);
        Assert.Equal(-40f, MixerDb(ManagerAudio.MUSIC_VOLUME));
        OpenSettings();
        Assert.Equal(0.5f, Slider("wdMUSIC").value);
    }

    [Fact]
    public void ASmallMemoryDeviceIsForcedToLowAndReportedOnce()
    {
        // The first start on this device's memory reports that it was not forced to low quality.
        Assert.Contains(Log, l => l.Contains("ForcedToLow: forced=False"));
        PlayerPrefs.DeleteAll();
        // With the save wiped and only 512 MB of memory, the next start forces low quality and
        // logs both events.
        Restart(() => SystemInfo.systemMemorySize = 512);
        Assert.Equal(Quality.LOW, Settings.quality);
        Assert.Contains(Log, l => l.Contains("ForcedToLow: forced=True"));
        Assert.Contains(Log, l => l.Contains("DetectedRam: detected=True"));

        Settings.quality = Quality.HIGH;
        Log.Clear();
        Restart(() => SystemInfo.systemMemorySize = 512);

        Assert.Equal(Quality.LOW, Settings.quality);
        Assert.True(TireMarkCreate.disableOnStart);
        // Even with HIGH set before the restart, the same device comes back at LOW and neither
        // event is logged again, so the report is made only once.
        Assert.DoesNotContain(Log, l => l.Contains("ForcedToLow") || l.Contains("DetectedRam"));
    }

    [Fact]
    public void WithNothingSavedTheLanguageFollowsTheDevice()
    {
        PlayerPrefs.DeleteAll();
        // With no saved language, a Spanish device selects "ES".
        Restart(() => Application.systemLanguage = SystemLanguage.Spanish);
        Assert.Equal("ES", Localization.language);
    }
}

/// <summary>Jobs 29 and 30: volumes and mutes, music per main scene, sound effects.</summary>
public class AudioTests : GameTest
{
    public AudioTests() => StartGame();

    [Fact]
    public void MuteButtonTogglesItsGroupAndMovingTheSliderUnmutes()
    {
        const string mute = SettingsPanel + "wdFX/btnMute";
        OpenSettings();
        // Before any tap the muted sprite is not shown. Each tap flips the FX group between
        // MINIMUN_VOL and 0 dB.
        Assert.Null(GameObject.Find(mute + "/spMuted"));
        Tap(mute);
        Assert.Equal(ManagerAudio.MINIMUN_VOL, MixerDb(ManagerAudio.FX_VOLUME));
        Assert.Null(GameObject.Find(mute + "/spUnmuted"));
        Tap(mute);
        Assert.Equal(0f, MixerDb(ManagerAudio.FX_VOLUME));

        Tap(mute);
        // The third tap mutes again, and moving the slider to 0.75 sets -20 dB and switches the
        // sprites back to unmuted.
        Slider("wdFX").value = 0.75f;

        Assert.Equal(-20f, MixerDb(ManagerAudio.FX_VOLUME));
        Assert.Null(GameObject.Find(mute + "/spMuted"));
        Assert.NotNull(GameObject.Find(mute + "/spUnmuted"));
    }

    [Fact]
    public void MusicFollowsTheMainSceneAndFades()
    {
        MusicAudioController music = Object.FindObjectOfType<MusicAudioController>();
        Assert.True(music.mainMenuSource.isPlaying);
        Engine.Run(11f);
        // After 11 seconds the menu music has faded up to about full volume (one decimal) and
        // loops.
        Assert.Equal(1f, music.mainMenuSource.volume, 1);
        Assert.True(music.mainMenuSource.loop);

        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, false);
        Assert.True(Engine.RunUntil(() => music.freeRoamSource.volume > 0.2f, 10f));

        Assert.Contains(music.freeRoamSource.clip, music.freeRoamClips);
        // Once the game scene's music is audible, the menu source fades to silence and stops
        // looping, and the workshop does the same to the free-roam source.
        Assert.True(Engine.RunUntil(() => music.mainMenuSource.volume == 0f, 10f));
        Assert.False(music.mainMenuSource.loop);

        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.WORKSHOP, false);
        Assert.True(Engine.RunUntil(() => music.interiorSource.volume > 0.1f, 10f));
        Assert.True(Engine.RunUntil(() => music.freeRoamSource.volume == 0f, 15f));
    }

    [Fact]
    public void RouletteClipsFollowEachOtherOnFreeSourcesAndTheWinStopsThem()
    {
        EffectsAudioController effects = Singleton<GUIAudioController>.instance.effectsAudioController;
        AudioSource first = effects.audioSources[0];

        effects.PlayRouletteIn();
        Engine.Frame();
        // The first clip goes to the first pooled source. About 1.6 seconds later the second clip
        // starts on the next source while the first fades, and one second after that the first has
        // stopped.
        Assert.Equal("roulette_in_1", first.clip.name);
        Engine.Run(1.6f);
        Assert.Equal("roulette_in_2", effects.audioSources[1].clip.name);
        Assert.True(first.isPlaying && first.volume < 1f);
        Engine.Run(1f);
        Assert.False(first.isPlaying);

        effects.PlayRouletteWin();

        // The win sound stops every pooled source and plays on the separate one-shot source.
        Assert.DoesNotContain(effects.audioSources, s => s.isPlaying);
        Assert.Equal("roulette_win", effects.audioSourceOneShoot.clip.name);
        Assert.True(effects.audioSourceOneShoot.isPlaying);
    }
}

/// <summary>Job 33: the editor tools' context-menu items on objects and meshes made here.</summary>
public class EditorToolsTests : GameTest
{
    /// <summary>
    /// Finds, among public and non-public instance methods, the single one whose ContextMenu
    /// attribute has this exact item name, and calls it with no arguments. Single throws if no
    /// method matches or more than one does.
    /// </summary>
    static void ContextMenu(Component tool, string item) => tool.GetType()
        .GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
        .Single(m => m.GetCustomAttributes(typeof(UnityEngine.ContextMenu), false).Cast<UnityEngine.ContextMenu>().Any(a => a.menuItem == item))
        .Invoke(tool, null);

    /// <summary>A widget holding quads of filled geometry, as NGUI fills it when drawing.</summary>
    static UIWidget Widget(Transform parent, string name, int quads, float x)
    {
        UIWidget widget = new GameObject(name).AddComponent<UISprite>();
        widget.transform.SetParent(parent);
        // The material has no shader; it only carries a name so the tests can check which widget
        // each submesh came from.
        widget.material = new Material((Shader)null) { name = name + "_mat" };
        AddQuads(widget, quads, x);
        return widget;
    }

    static void AddQuads(UIWidget widget, int quads, float x)
    {
        // Each quad adds 4 vertices. i % 2 gives the x step and i / 2 % 2 the y step, so a quad at
        // x = 5 has the corners (5,0), (6,0), (5,1) and (6,1).
        for (int i = 0; i < quads * 4; i++)
        {
            widget.geometry.verts.Add(new Vector3(x + i % 2, i / 2 % 2, 0f));
            widget.geometry.uvs.Add(new Vector2(i % 2, i / 2 % 2));
            widget.geometry.cols.Add(Color.white);
        }
    }

    [Fact]
    public void ExtractGeometryBakesEachChildWidgetIntoItsOwnSubmesh()
    {
        UIWidget parent = new GameObject("Panel").AddComponent<UIWidget>();
        Widget(parent.transform, "A", 1, 0f);
        Widget(parent.transform, "B", 2, 5f).transform.localPosition = new Vector3(0f, 2f, 0f);
        Widget(parent.transform, "Empty", 0, 0f);
        ExtractGeometry tool = new GameObject("Tool").AddComponent<ExtractGeometry>();
        tool.transform.position = new Vector3(0f, 10f, 0f);
        tool.widgetParent = parent;

        ContextMenu(tool, "Extract geometry");

        Mesh mesh = GameObject.Find("Mesh1").GetComponent<MeshFilter>().sharedMesh;
        // Widget A gives 4 vertices and B gives 8, and the empty widget none, for 12 in all.
        Assert.Equal(12, mesh.vertexCount);
        // B's first vertex is its x of 5 plus the 2 of its local y offset. The tool's own position
        // of y = 10 is not added.
        Assert.Equal(new Vector3(5f, 2f, 0f), mesh.vertices[4]);
        Assert.Equal(new[] { 0, 1, 3, 1, 2, 3 }, mesh.GetTriangles(0));
        // Every quad becomes the triangles 0,1,3 and 1,2,3 on its own vertices, and each widget is
        // a separate submesh with its own material, in child order.
        Assert.Equal(new[] { 4, 5, 7, 5, 6, 7, 8, 9, 11, 9, 10, 11 }, mesh.GetTriangles(1));
        Assert.Equal(new[] { "A_mat", "B_mat" }, GameObject.Find("Mesh1").GetComponent<MeshRenderer>().materials.Select(m => m.name));
    }

    [Fact]
    public void ExtractGeometryAuxAndGeneratedMeshBuildAndRebuildAWidgetsMesh()
    {
        UIWidget widget = Widget(null, "Logo", 1, 0f);
        ExtractGeometryAux tool = new GameObject("Tool").AddComponent<ExtractGeometryAux>();
        tool.widget = widget;

        ContextMenu(tool, "Extract geometry");
        GameObject baked = GameObject.Find("Logo_3D");
        Assert.Equal(new[] { 0, 1, 3, 1, 2, 3 }, baked.GetComponent<MeshFilter>().sharedMesh.triangles);
        Assert.Same(widget, baked.GetComponent<GeneratedMesh>().widget);

        Mesh mesh = baked.GetComponent<MeshFilter>().sharedMesh;
        AddQuads(widget, 1, 2f);
        ContextMenu(baked.GetComponent<GeneratedMesh>(), "Recalculate");
        // Recalculate refills the same Mesh object, which now holds both quads: 8 vertices and two
        // quads' triangles.
        Assert.Same(mesh, baked.GetComponent<MeshFilter>().sharedMesh);
        Assert.Equal(8, mesh.vertexCount);
        Assert.Equal(new[] { 0, 1, 3, 1, 2, 3, 4, 5, 7, 5, 6, 7 }, mesh.triangles);
    }

    [Fact]
    public void ExtractGeometry2MakesAGeneratedMeshPerWidgetWithGeometry()
    {
        Transform parent = new GameObject("Panel").transform;
        Widget(parent, "A", 1, 0f);
        Widget(parent, "B", 2, 0f);
        Widget(parent, "Empty", 0, 0f);
        ExtractGeometry2 tool = new GameObject("Tool").AddComponent<ExtractGeometry2>();
        tool.parent = parent;

        ContextMenu(tool, "Extract geometry");

        GeneratedMesh[] meshes = Object.FindObjectsOfType<GeneratedMesh>();
        // Only widgets with geometry get a GeneratedMesh, so Empty is skipped. The names are
        // sorted because FindObjectsOfType has no set order.
        Assert.Equal(new[] { "A", "B" }, meshes.Select(m => m.widget.name).OrderBy(n => n));
        Assert.Equal(new[] { 0, 1, 3, 1, 2, 3, 4, 5, 7, 5, 6, 7 }, meshes.Single(m => m.widget.name == "B").GetComponent<MeshFilter>().sharedMesh.triangles);
    }

    [Fact]
    public void RenameChildrenPrefixesDirectChildrenOnceAndDisablesBreakables()
    {
        RenameChildren tool = new GameObject("Zone").AddComponent<RenameChildren>();
        tool.wsCategory = RenameChildren.WS_CATEGORY.ROAD;
        GameObject child = new GameObject("Tree");
        child.transform.SetParent(tool.transform);
        new GameObject("Leaf").transform.SetParent(child.transform);
        BreakableProp prop = new GameObject("Bin").AddComponent<BreakableProp>();

        ContextMenu(tool, "Rename Prefix");
        // Running the rename twice must not add the prefix twice, and it renames only direct
        // children, so Leaf keeps its name.
        ContextMenu(tool, "Rename Prefix");
        // The prop is not under the tool, yet the menu item still disables it.
        ContextMenu(tool, "Disable crashable component");

        Assert.Equal("ROAD_Tree", child.name);
        Assert.Equal("Leaf", child.transform.GetChild(0).name);
        Assert.False(prop.enabled);
    }
}

/// <summary>Job 32: photo mode's free-view camera, photo spots, the saved photo, the daily photo.</summary>
public class PhotoTests : GameTest
{
    static CarStatus Car => Singleton<ManagerCarLoader>.instance.selectedCarStatus;
    static Photos Photos => Singleton<ManagerPlayerProgress>.instance.photos;

    /// <summary>
    /// Each photo test starts with the car already in the city.
    /// </summary>
    public PhotoTests() => Drive();

    static PhotoEntryPointBehaviour Spot(string id) => Object.FindObjectsOfType<PhotoEntryPointBehaviour>().Single(s => s.photoInfo.id == id);

    static T Ui<T>(string path) where T : Component => Scene2GameLogic.instance.uiRoot2Game.transform.Find(path).GetComponent<T>();

    /// <summary>
    /// Drops the height so the swipe is measured as a turn around the car in the horizontal plane.
    /// </summary>
    static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

    [Fact]
    public void PhotoModeOpensTheFreeViewWhichASwipeTurnsAtTheScreensSpeed()
    {
        GUIWdHUD hud = GUIControllerGame.instance.guiWdHUD;
        Camera carCamera = Camera.main;
        hud.ShowPhotoPanel();
        RotateAround orbit = hud.pnFreeView.freeViewCamera;
        Engine.Frame();
        Assert.True(orbit.gameObject.activeInHierarchy && GUIFreePhotoController.instance.inPhotoMode);
        Assert.False(carCamera.gameObject.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Vector3 before = orbit.transform.position - Car.transform.position;
        EasyTouch.RaiseSwipe(new Gesture { deltaPosition = new Vector2(100f, 0f), swipeVector = new Vector2(100f, 0f) });
        Engine.Frame();
        EasyTouch.RaiseSwipeEnd(new Gesture());
        Vector3 after = orbit.transform.position - Car.transform.position;

        // The swipe distance is divided by 1.8 times the diagonal of a 1280 by 720 screen, about
        // 2643.5, then scaled by the turn velocity and one frame's delta. A swipe of 100 gives
        // about 0.0378 times those two factors, and the measured angle may differ by 2 percent.
        float degrees = 100f / (Mathf.Sqrt(1280f * 1280f + 720f * 720f) * 1.8f) * GameScenes.Settings.FreeViewTurnVelocity * Engine.DefaultDeltaTime;
        Assert.InRange(Vector3.Angle(Flat(before), Flat(after)), degrees * 0.98f, degrees * 1.02f);
        GUIFreePhotoController.instance.EndPhotoMode();
        Assert.False(orbit.gameObject.activeInHierarchy || GUIFreePhotoController.instance.inPhotoMode);
    }

    [Fact]
    public void TheFreeViewCameraBacksAwayToItsRadiusFromTheCar()
    {
        GUIControllerGame.instance.guiWdHUD.ShowPhotoPanel();
        Transform orbit = GUIControllerGame.instance.guiWdHUD.pnFreeView.freeViewCamera.transform;
        Engine.Frame();
        float start = Vector3.Distance(orbit.position, Car.transform.position);

        Engine.Run(0.2f);

        // In 0.2 seconds the camera backs out by about 1 unit (one decimal). Two seconds later it
        // rests at a radius of 8 (two decimals).
        Assert.Equal(start + 1f, Vector3.Distance(orbit.position, Car.transform.position), 1);
        Engine.Run(2f);
        Assert.Equal(8f, Vector3.Distance(orbit.position, Car.transform.position), 2);
    }

    /// <summary>Drives into a spot, taps its entry's button and the photo panel's take button.</summary>
    GUIPhotoTrialController TakePhotoAt(string id)
    {
        // The trigger is raised by hand with the car's collider, as if the car had driven into the
        // spot.
        Spot(id).SendMessage("OnTriggerEnter", Car.GetComponentInChildren<Collider>());
        Tap("UIRoot2Game/wdPhotoEntryInfo/spButtonPlay");
        Tap("UIRoot2Game/pnPhotoTrial/wdPhotoButton");
        Engine.Frames(3);
        return Ui<GUIPhotoTrialController>("pnPhotoTrial");
    }

    [Fact]
    public void APhotoAtASpotCountsOnceAndIsSavedAsAPng()
    {
        int taken = 0;
        PhotoInfo.OnPhotoTaken += p => taken++;
        GUIPhotoTrialController panel = TakePhotoAt("photo_tower");
        Assert.True(Ui<GUIWdPhotoWindow>("pnPhotoTrial/wdPhotoWindow").wdNewPhoto.activeSelf);
        Assert.Equal(1, Photos.PhotosCompleted());
        Assert.True(Photos.GetPhotoById("photo_tower").completed);
        Assert.Equal(new Vector2(1280f, 720f), new Vector2(panel.screenshotLogic.screenShootDummy.mainTexture.width, panel.screenshotLogic.screenShootDummy.mainTexture.height));

        string folder = panel.screenshotLogic.pathFolderName();
        // Files already in the folder are listed first, so only the file this save adds is checked
        // and deleted.
        string[] before = System.IO.Directory.Exists(folder) ? System.IO.Directory.GetFiles(folder) : new string[0];
        Tap("UIRoot2Game/pnPhotoTrial/wdPhotoWindow/wdSaveButton");
        Engine.Frame();
        string[] saved = System.IO.Directory.GetFiles(folder, "screen_1280x720_*.png").Except(before).ToArray();
        try
        {
            Assert.Single(saved);
            Assert.Equal(new byte[] { 137, 80, 78, 71 }, System.IO.File.ReadAllBytes(saved[0]).Take(4));
            Assert.NotNull(GameObject.Find("popPhotoSaved(Clone)"));
        }
        finally
        {
            System.Array.ForEach(saved, System.IO.File.Delete);
            // The folder is removed only if it held nothing before, so the test leaves no trace
            // either way.
            if (before.Length == 0)
            {
                System.IO.Directory.Delete(folder);
            }
        }
        // After the save the game loads again, and the test waits for the loading screen to come
        // and go with a car present before taking a second photo.
        Assert.True(Engine.RunUntil(() => Object.FindObjectOfType<LoadingScene>() != null, 5f));
        Assert.True(Engine.RunUntil(() => Car != null && Object.FindObjectOfType<LoadingScene>() == null, 10f));
        TakePhotoAt("photo_tower");
        Assert.True(Ui<GUIWdPhotoWindow>("pnPhotoTrial/wdPhotoWindow").wdAlreadyTaken.activeSelf);
        Assert.True(Ui<GUIWdPhotoEntryInfo>("wdPhotoEntryInfo").icCompleted.gameObject.activeSelf);
        // The second photo at the same spot only shows it as already taken, and the photo event
        // fires no second time.
        Assert.Equal(1, taken);
        Assert.DoesNotContain(Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void ExactlyOnePhotoIsTheDailyOneAndANewDayClearsItsMarkAndTheVisits()
    {
        Assert.Single(Photos.photoInfos, p => p.isDailyMission);
        PhotoEntryPointBehaviour daily = Spot(Photos.photoInfos.Single(p => p.isDailyMission).id);
        Assert.True(daily.photoInfo.isDailyMission);
        daily.SendMessage("OnTriggerEnter", Car.GetComponentInChildren<Collider>());
        Assert.Equal("general_special_photo", Ui<GUIWdPhotoEntryInfo>("wdPhotoEntryInfo").lbTitle.text);
        daily.OnTakePhoto();

        foreach (string id in GameScenes.Settings.PhotoIds)
        {
            string key = Application.bundleIdentifier + "_PhotoInfo_" + id;
            // Every saved photo entry has today's date replaced with a past one, so the restart
            // treats the saved state as left on an earlier day.
            PlayerPrefs.SetString(key, PlayerPrefs.GetString(key).Replace(System.DateTime.Now.ToString("yyyy-MM-dd"), "2000-01-01"));
        }
        Restart();

        Assert.True(Photos.GetPhotoById(daily.photoInfo.id).completed);
        // The completion survives, but the visit and daily marks are cleared. A new daily photo is
        // picked only once the city loads again.
        Assert.DoesNotContain(Photos.photoInfos, p => p.visitToday || p.isDailyMission);
        Tap("btnGarage");
        Tap("UIRootMainMenu/Camera/Garage/wdDriveButton");
        Assert.True(Engine.RunUntil(() => Object.FindObjectsOfType<PhotoEntryPointBehaviour>().Length > 0, 10f));
        Assert.Single(Photos.photoInfos, p => p.isDailyMission);
    }
}

/// <summary>Job 30 while driving: the car's and the gameplay's sounds, and the engine sound.</summary>
public class DrivingAudioTests : GameTest
{
    static CarStatus Car => Singleton<ManagerCarLoader>.instance.selectedCarStatus;

    public DrivingAudioTests() => Drive();

    [Fact]
    public void PausingMutesTheCarAndGameplaySoundsUntilTheGameContinues()
    {
        Tap("wdPauseButton");

        // Pausing drops the car and gameplay FX groups to MINIMUN_VOL while the music stays at 0
        // dB. Continuing restores them within 5 seconds.
        Assert.Equal(ManagerAudio.MINIMUN_VOL, MixerDb(ManagerAudio.CAR_FX_VOLUME));
        Assert.Equal(ManagerAudio.MINIMUN_VOL, MixerDb(ManagerAudio.GAMEPLAY_FX_VOLUME));
        Assert.Equal(0f, MixerDb(ManagerAudio.MUSIC_VOLUME));
        Tap("btnContinue");
        Assert.True(Engine.RunUntil(() => MixerDb(ManagerAudio.CAR_FX_VOLUME) == 0f && MixerDb(ManagerAudio.GAMEPLAY_FX_VOLUME) == 0f, 5f));
    }

    [Fact]
    public void TheStarterPlaysOnceAndTheEngineSoundFollowsThePedalAndTheRevs()
    {
        SoundController sound = Car.GetComponentInChildren<SoundController>();
        sound.TurnEngineOnAudioEffect();
        Assert.True(sound.startEngineSource.isPlaying);
        Engine.Run(1.2f);
        // The starter sound finishes within 1.2 seconds.
        Assert.False(sound.startEngineSource.isPlaying);

        Press("btnGas", true);
        // Holding the gas at 6 m/s puts the throttle source at full volume and silences the
        // no-throttle one, with its pitch taken from the engine.
        Car.carRigidbody.velocity = Car.transform.forward * 6f;
        Engine.Run(0.3f);
        Assert.Equal(1f, sound.engineThrottleSource.volume);
        Assert.Equal(0f, sound.engineNoThrottleSource.volume);
        Assert.Equal(sound.engine.engineCurrentPitch, sound.engineThrottleSource.pitch);
        Assert.True(sound.engineThrottleSource.pitch > 0.5f);

        Press("btnGas", false);
        Engine.Run(0.5f);
        // After the pedal is released for half a second, both sources sit between 0.1 and 0.3,
        // partway through the change from one to the other.
        Assert.InRange(sound.engineThrottleSource.volume, 0.1f, 0.3f);
        Assert.InRange(sound.engineNoThrottleSource.volume, 0.1f, 0.3f);
    }
}

