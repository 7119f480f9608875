/*
 * Puts the settings, audio and photo components onto the managers object, then builds the photo
 * mode each time the game scene loads. AddSettings runs first: it adds the manager components,
 * fills the photo list, builds the audio object, and subscribes to sceneLoaded so that
 * AddPhotoMode runs once "2Game" is loaded. Settings holds the builders. Each one either attaches
 * components under a parent through CarsParts.Child or wires NGUI click and change handlers by
 * method name, so a renamed target method breaks that wiring. Widgets and PlayerProgress are
 * public and take the panel to fill from their caller.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// The settings, audio and photo part: in the first scene the player settings, the quality, the
/// device permissions, the photo spots' list and the audio object (the mixer's groups, the music,
/// the sound effects and the GUI sounds); in the game scene the photo mode (the free-view camera
/// panel of the HUD), the photo spots and their panels; the settings widgets that the settings
/// panels hold and the player progress panel. Art is blank: a clip is a named silence.
/// </summary>
public static partial class GameScenes
{
    static partial void AddSettings(GameObject managers)
    {
        managers.AddComponent<ManagerPlayerSettigns>();
        managers.AddComponent<QualityManager>();
        managers.AddComponent<GrantPermission>();
        // The guard keeps a second ManagerAnalitycs off managers when one is already attached.
        if (managers.GetComponent<ManagerAnalitycs>() == null)
        {
            managers.AddComponent<ManagerAnalitycs>();
        }
        Settings.AddPhotos(managers);
        Settings.AddAudio(managers);
        // Nothing here removes this handler, so AddPhotoMode runs again on every later load of
        // "2Game". Each run builds a new camera, panel links and photo spots for that scene
        // instance.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "2Game")
            {
                Settings.AddPhotoMode();
            }
        };
    }

    public static class Settings
    {
        /// <summary>The ids of the photo spots of the world.</summary>
        public static readonly string[] PhotoIds = { "photo_harbour", "photo_tower", "photo_bridge" };

        /// <summary>The free-view camera's turn speeds and its inspector values.</summary>
        public const float FreeViewTurnVelocity = 2000f;
        /// <summary>
        /// FromJsonOverwrite in AddPhotoMode applies these keys onto the RotateAround component.
        /// Field names must match its serialized fields exactly, or they are skipped.
        /// </summary>
        const string FreeViewInspector = "{\"zoomVelocity\":500,\"minimumFOV\":20,\"maximumFOV\":80,\"avoidWalls\":true,\"radius\":8}";

        /// <summary>
        /// Both Child helpers only forward to CarsParts.Child, so every lookup or creation by name
        /// in this class follows that method's rules.
        /// </summary>
        static T Child<T>(GameObject parent, string name) where T : Component => CarsParts.Child<T>(parent, name);

        static GameObject Child(GameObject parent, string name) => CarsParts.Child(parent, name);

        public static void AddPhotos(GameObject managers)
        {
            // The entries follow the PhotoIds order, one PhotoInfo per id carrying only its id.
            Photos photos = managers.AddComponent<Photos>();
            foreach (string id in PhotoIds)
            {
                photos.photoInfos.Add(new PhotoInfo { id = id });
            }
            // The link is made only when a ManagerPlayerProgress is already on managers and has no
            // photos yet. If it is added later, or already points elsewhere, it is left as it is.
            ManagerPlayerProgress progress = managers.GetComponent<ManagerPlayerProgress>();
            if (progress != null && progress.photos == null)
            {
                progress.photos = photos;
            }
        }

        public static void AddAudio(GameObject managers)
        {
            // Every audio component and every AudioSource below sits on this single "Audio" child.
            // Callers find them by component, not by separate objects.
            GameObject audio = Child(managers, "Audio");

            ManagerAudio manager = audio.AddComponent<ManagerAudio>();
            // The six group fields are tagged with their AudioGroup values. The settings rows in
            // Widgets use only MASTER, MUSIC and FX.
            manager.masterMixer = new AudioMixer { name = "MasterMixer" };
            manager.masterGroup.audioGroup = AudioGroup.MASTER;
            manager.musicGroup.audioGroup = AudioGroup.MUSIC;
            manager.fxGroup.audioGroup = AudioGroup.FX;
            manager.carFxGroup.audioGroup = AudioGroup.CAR_FX;
            manager.gameplayFxGroup.audioGroup = AudioGroup.GAMEPLAY_FX;
            manager.guiGroup.audioGroup = AudioGroup.GUI;

            EffectsAudioController effects = audio.AddComponent<EffectsAudioController>();
            // Three pooled sources plus one for one-shots, each built by Source, so none plays on
            // awake and none has a clip yet.
            effects.audioSources = new[] { Source(audio), Source(audio), Source(audio) };
            effects.audioSourceOneShoot = Source(audio);
            effects.rouletteClipsIn = new[] { Clip("roulette_in_1", 4f), Clip("roulette_in_2", 4f) };
            effects.rouletteClipsOut = new[] { Clip("roulette_out", 4f) };
            effects.rouletteClipsWin = Clip("roulette_win", 2f);
            // The rewind start, loop and end sources get their clips up front, unlike the pooled
            // ones, so the controller only has to play them.
            effects.startRewindAS = Source(audio, Clip("rewind_start", 3f));
            effects.loopRewindAS = Source(audio, Clip("rewind_loop", 2f));
            effects.endRewindAS = Source(audio, Clip("rewind_end", 1f));

            GUIAudioController gui = audio.AddComponent<GUIAudioController>();
            gui.audioSource = Source(audio);
            gui.effectsAudioController = effects;
            // Enum.GetValues returns the values sorted by underlying value, and the loop starts at
            // index 1, so the lowest value gets no clip. With four GUIAudioClip values, the array
            // has three entries: values 1, 2 and 3 go to slots 0, 1 and 2. Each clip is named
            // after its enum value.
            Array clips = Enum.GetValues(typeof(GUIAudioClip));
            gui.clips = new GUIAudioController.GUIAudioClipEntry[clips.Length - 1];
            for (int i = 1; i < clips.Length; i++)
            {
                GUIAudioClip clip = (GUIAudioClip)clips.GetValue(i);
                gui.clips[i - 1] = new GUIAudioController.GUIAudioClipEntry { guiAudioClip = clip, audioClip = Clip(clip.ToString(), 1f) };
            }

            MusicAudioController music = audio.AddComponent<MusicAudioController>();
            music.mainMenuClips = new[] { Clip("music_menu", 60f) };
            music.freeRoamClips = new[] { Clip("music_drive_1", 90f), Clip("music_drive_2", 90f) };
            music.interiorClips = new[] { Clip("music_garage", 60f) };
            // Menu, free roam and interior music each get their own source, so switching context
            // can fade or stop one without touching the others.
            music.mainMenuSource = Source(audio);
            music.freeRoamSource = Source(audio);
            music.interiorSource = Source(audio);
        }

        /// <summary>
        /// The settings widgets, added into a settings panel with their buttons wired: the quality,
        /// units, car camera and drive control rows, the tilt calibration row with its popup, the
        /// cloud, leaderboards and restore purchases rows, the language and notifications buttons
        /// (with the confirmation to turn them off) and a volume slider and mute button per group
        /// (its muted sprite hidden, as every group starts unmuted).
        /// </summary>
        public static void Widgets(GameObject panel)
        {
            // The quality, units and car camera rows share one pattern: a child found by widget
            // name, its "lbText" label, and a click that calls OnValueChange on the widget itself.
            GUIWdPlayerSettingsQuality quality = Child<GUIWdPlayerSettingsQuality>(panel, "wdQuality");
            quality.lbText = Child<UILabel>(quality.gameObject, "lbText");
            Button(quality.gameObject, quality, "OnValueChange");
            GUIWdPlayerSettingsUnits units = Child<GUIWdPlayerSettingsUnits>(panel, "wdUnits");
            units.lbText = Child<UILabel>(units.gameObject, "lbText");
            Button(units.gameObject, units, "OnValueChange");
            GUIWdPlayerSettingsCarCamera carCamera = Child<GUIWdPlayerSettingsCarCamera>(panel, "wdCarCamera");
            carCamera.lbText = Child<UILabel>(carCamera.gameObject, "lbText");
            Button(carCamera.gameObject, carCamera, "OnValueChange");

            GUIWdPlayerSettingsDriveControl driveControl = Child<GUIWdPlayerSettingsDriveControl>(panel, "wdDriveControl");
            // One toggle per DriveControl value, in Enum.GetValues order. Each one uses the child
            // named after that value, so a new enum value needs a matching child. All of them
            // share group 4 and report changes to the same OnValueChange.
            driveControl.toggleDriveControl = Array.ConvertAll((DriveControl[])Enum.GetValues(typeof(DriveControl)), mode =>
            {
                GameObject go = Child(driveControl.gameObject, mode.ToString());
                ToggleState(go);
                GUIWdToggleDriveControl toggle = go.AddComponent<GUIWdToggleDriveControl>();
                toggle.group = 4;
                toggle.driveControl = mode;
                toggle.onChange.Add(new EventDelegate(driveControl, "OnValueChange"));
                return toggle;
            });

            // The calibration popup starts hidden. The opening button is the panel's own
            // "wdCalibrate" row, a different object from the popup's child of the same name found
            // under pnCalibrate.
            GUIWdPlayerSettingsCalibrate calibrate = Child<GUIWdPlayerSettingsCalibrate>(panel, "pnCalibrate");
            calibrate.gameObject.SetActive(false);
            calibrate.wdCalibrate = Child<UIWidget>(calibrate.gameObject, "wdCalibrate");
            calibrate.wdCalibrating = Child<UIWidget>(calibrate.gameObject, "wdCalibrating");
            calibrate.tweenFill = Child<TweenFill>(calibrate.wdCalibrating.gameObject, "spFill");
            // The fill tween is switched off so it stays idle until calibrating begins.
            calibrate.tweenFill.enabled = false;
            calibrate.wdButtons = Child<UIWidget>(calibrate.gameObject, "wdButtons");
            Button(Child(calibrate.wdButtons.gameObject, "btnCalibrate"), calibrate, "Calibrate");
            calibrate.wdClosePopUp = calibrate.gameObject.AddComponent<ClosePopUp>();
            Button(Child(calibrate.gameObject, "btnClose"), calibrate, "CalibrateEnd");
            Button(Child(panel, "wdCalibrate"), calibrate, "OpenCalibrate");

            // The leaderboards row is built before the cloud row, because the cloud widget holds
            // the leaderboards row's toggle state.
            GameObject leaderboardsRow = Child(panel, "wdLeaderboards");
            GUIWdToogleState leaderboardsState = ToggleState(leaderboardsRow);
            GUIWdPlayerSettingsLeaderboards leaderboards = leaderboardsRow.AddComponent<GUIWdPlayerSettingsLeaderboards>();
            leaderboards.spBakcground = Child<UISprite>(leaderboardsRow, "spBackground");
            leaderboards.spBakcgroundBorde = Child<UISprite>(leaderboardsRow, "spBorder");
            Button(leaderboardsRow, leaderboards, "ShowLedearBoards");
            GameObject cloudRow = Child(panel, "wdCloudSystem");
            // The cloud row's own toggle state is attached but not kept, since only the
            // leaderboards state is passed on.
            ToggleState(cloudRow);
            GUIWdPlayerSettingsCloudSystem cloud = cloudRow.AddComponent<GUIWdPlayerSettingsCloudSystem>();
            cloud.lbText = Child<UILabel>(cloudRow, "lbText");
            cloud.guiWdPlayerSettingsLeaderboards = leaderboardsState;
            Button(cloudRow, cloud, "ConnectToCloudSystem");
            GUIWdPlayerSettingsRestorePurchase restore = Child<GUIWdPlayerSettingsRestorePurchase>(panel, "wdRestorePurchase");
            restore.lbIcon = Child<UILabel>(restore.gameObject, "lbIcon");
            restore.spSquare = Child<UISprite>(restore.gameObject, "spSquare");
            Button(restore.gameObject, restore, "Restore");

            GUIWdLanguageButton language = Child<GUIWdLanguageButton>(panel, "wdLanguage");
            language.spFlagIcon = Child<UISprite>(language.gameObject, "spFlagIcon");
            GameObject notificationsRow = Child(panel, "wdNotifications");
            GUIWdToogleState notificationsState = ToggleState(notificationsRow);
            GUIWdEnableNotificationButton notifications = notificationsRow.AddComponent<GUIWdEnableNotificationButton>();
            // The notification widget's on and off widgets are added onto the same wdOn and wdOff
            // objects that the toggle state switches.
            notifications.wdToggleOn = notificationsState.wdOn.AddComponent<UIWidget>();
            notifications.wdToogleOff = notificationsState.wdOff.AddComponent<UIWidget>();
            notifications.lbText = Child<UILabel>(notificationsRow, "lbText");
            Button(notificationsRow, notifications, "NotificationClick");
            // The confirmation panel is looked up under the settings panel, not under the
            // notifications row, and starts hidden.
            notifications.pnDisableNotifications = Child<UIPanel>(panel, "pnDisableNotifications");
            GameObject confirm = notifications.pnDisableNotifications.gameObject;
            confirm.SetActive(false);
            ClosePopUp closeConfirm = confirm.AddComponent<ClosePopUp>();
            // "Yes" gets two handlers in order: first it turns notifications off, then it closes
            // the confirmation. "No" only closes it.
            Button(Child(confirm, "btnYes"), notifications, "DisableNotifications").onClick.Add(new EventDelegate(closeConfirm, "CloseThisPopUp"));
            Button(Child(confirm, "btnNo"), closeConfirm, "CloseThisPopUp");

            // Only these three groups get a row. Each row is named "wd" plus the enum name, for
            // example "wdMUSIC".
            foreach (AudioGroup group in new[] { AudioGroup.MASTER, AudioGroup.MUSIC, AudioGroup.FX })
            {
                GameObject row = Child(panel, "wd" + group);
                MuteGroupButton mute = Child<MuteGroupButton>(row, "btnMute");
                mute.audioGroup = group;
                mute.mutedSprite = Child<UISprite>(mute.gameObject, "spMuted");
                // The muted sprite starts hidden and the unmuted one visible.
                mute.mutedSprite.gameObject.SetActive(false);
                mute.unmutedSprite = Child<UISprite>(mute.gameObject, "spUnmuted");
                Button(mute.gameObject, mute, "SetMute");
                UISlider slider = Child<UISlider>(row, "slVolume");
                VolumeSlider volume = slider.gameObject.AddComponent<VolumeSlider>();
                volume.audioGroup = group;
                volume.muteGroupButton = mute;
                // The parameter reads the slider's value field each time onChange fires, so
                // VolumeSlider receives the current value. The mute button is linked so the slider
                // can reach it.
                slider.onChange.Add(new EventDelegate(volume, "OnValueChange") { parameters = new[] { new EventDelegate.Parameter(slider, "value") } });
            }
        }

        /// <summary>
        /// Attaches a toggle state to a row and points it at the row's "wdOn" and "wdOff" children.
        /// The state is returned so callers can share it, as the leaderboards and notifications
        /// rows do.
        /// </summary>
        static GUIWdToogleState ToggleState(GameObject row)
        {
            GUIWdToogleState state = row.AddComponent<GUIWdToogleState>();
            state.wdOn = Child(row, "wdOn");
            state.wdOff = Child(row, "wdOff");
            return state;
        }

        /// <summary>
        /// The player progress panel: its progress widget, whose exploration part (gas stations
        /// visited, photos taken) shows when the top bar's button asks for it.
        /// </summary>
        public static GUIPnPlayerProgress PlayerProgress(GameObject parent)
        {
            GUIPnPlayerProgress panel = Child<GUIPnPlayerProgress>(parent, "pnPlayerProgress");
            panel.guiWdProgress = Child<GUIWdProgress>(panel.gameObject, "wdProgress");
            panel.guiWdProgress.wdExplorationProgress = Child<UIWidget>(panel.guiWdProgress.gameObject, "wdExploration");
            GameObject exploration = panel.guiWdProgress.wdExplorationProgress.gameObject;
            // The exploration part starts hidden. Both entries below get the same three children
            // through their common GUIWdExplorationEntry base.
            exploration.SetActive(false);
            ExplorationEntry(Child<GUIWdGasStationsEntry>(exploration, "wdGasStations"));
            ExplorationEntry(Child<GUIWdPhotosEntry>(exploration, "wdPhotos"));
            return panel;
        }

        static void ExplorationEntry(GUIWdExplorationEntry entry)
        {
            entry.lbProgress = Child<UILabel>(entry.gameObject, "lbProgress");
            entry.spProgressBar = Child<UISprite>(entry.gameObject, "spProgressBar");
            entry.spBackground = Child<UISprite>(entry.gameObject, "spBackground");
        }

        /// <summary>
        /// Every source made here has playOnAwake off, and its clip is null unless one is given.
        /// </summary>
        static AudioSource Source(GameObject owner, AudioClip clip = null)
        {
            AudioSource source = owner.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.clip = clip;
            return source;
        }

        static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, seconds);

        /// <summary>
        /// What the game scene holds for photos, under its UI root: the HUD's free-view panel with
        /// its orbiting camera, the photo spots, the entry info a spot shows and the photo panel its
        /// button opens (hidden until then), with the panel's take, save, close and car-store buttons.
        /// </summary>
        public static void AddPhotoMode()
        {
            // This needs Scene2GameLogic.instance, its uiRoot2Game and its pnHud with a GUIWdHUD
            // to be set by the time sceneLoaded fires for "2Game".
            Scene2GameLogic logic = Scene2GameLogic.instance;
            GameObject uiRoot = logic.uiRoot2Game.gameObject;

            GameObject orbitCamera = new GameObject("FreeViewCamera");
            // The camera object starts inactive, so it neither renders nor orbits until the free
            // view turns it on.
            orbitCamera.SetActive(false);
            orbitCamera.AddComponent<Camera>();
            RotateAround orbit = orbitCamera.AddComponent<RotateAround>();
            orbit.yawVelocity = FreeViewTurnVelocity;
            orbit.pitchVelocity = FreeViewTurnVelocity;
            // The overwrite runs after the turn speeds are set. The JSON names neither of them, so
            // they keep FreeViewTurnVelocity, while zoom, field-of-view range, wall avoidance and
            // radius come from the JSON.
            JsonUtility.FromJsonOverwrite(FreeViewInspector, orbit);

            GameObject freeViewPanel = Child(uiRoot, "pnFreeView");
            freeViewPanel.SetActive(false);
            GUIPnFreeView freeView = freeViewPanel.AddComponent<GUIPnFreeView>();
            freeView.freeViewCamera = orbit;
            freeView.wdFreeViewElements = Child<UIWidget>(freeViewPanel, "wdFreeViewElements");
            // The HUD and the free-view panel are linked both ways: the photo controller knows the
            // HUD, and the HUD knows the panel.
            GUIWdHUD hud = logic.pnHud.GetComponent<GUIWdHUD>();
            freeViewPanel.AddComponent<GUIFreePhotoController>().hud = hud;
            hud.pnFreeView = freeView;

            // One entry info widget is shared by all spots, so whichever spot is entered fills the
            // same widget.
            GUIWdPhotoEntryInfo entryInfo = PhotoEntryInfo(uiRoot);
            foreach (string id in PhotoIds)
            {
                // Each spot is a root object, not under the UI root, and starts inactive with a
                // trigger collider. Its PhotoInfo is a new instance per id, separate from the one
                // in the Photos list.
                GameObject spot = new GameObject("PhotoSpot_" + id);
                spot.SetActive(false);
                spot.AddComponent<BoxCollider>().isTrigger = true;
                PhotoEntryPointBehaviour entryPoint = spot.AddComponent<PhotoEntryPointBehaviour>();
                entryPoint.photoInfo = new PhotoInfo { id = id };
                entryPoint.entryInfo = entryInfo;
                Challenges.OffDuringChallenges(spot);
            }
            // The spot's play button activates the photo panel, which is built here once and
            // shared by all spots.
            entryInfo.spButtonPlay.gameObject.AddComponent<UIButtonActivate>().target = PhotoPanel(uiRoot);
        }

        static GUIWdPhotoEntryInfo PhotoEntryInfo(GameObject uiRoot)
        {
            GameObject go = Child(uiRoot, "wdPhotoEntryInfo");
            go.SetActive(false);
            GUIWdPhotoEntryInfo info = go.AddComponent<GUIWdPhotoEntryInfo>();
            info.spTitle = Child<UISprite>(go, "spTitle");
            info.spTitleBar = Child<UISprite>(go, "spTitleBar");
            info.lbTitle = Child<UILabel>(go, "lbTitle");
            info.spButtonPlay = Child<UISprite>(go, "spButtonPlay");
            // The dark sprite and the icons are fields that take arrays, so each gets a
            // single-element array.
            info.spButtonPlayDark = new[] { Child<UISprite>(go, "spButtonPlayDark") };
            info.spButtonPlayBar = Child<UISprite>(go, "spButtonPlayBar");
            info.buttonIcons = new[] { Child<UILabel>(go, "icPlay") };
            info.icCamera = Child<UILabel>(go, "icCamera");
            info.icCompleted = Child<UILabel>(go, "icCompleted");
            info.icNotCompleted = Child<UIWidget>(go, "icNotCompleted");
            return info;
        }

        static GameObject PhotoPanel(GameObject uiRoot)
        {
            GameObject go = Child(uiRoot, "pnPhotoTrial");
            // The panel stays hidden until the play button of the entry info activates it.
            go.SetActive(false);
            GUIPhotoTrialController panel = go.AddComponent<GUIPhotoTrialController>();
            panel.wdTopBar = Child<UIWidget>(go, "wdTopBar");
            panel.wdPhotoButton = Child<UIWidget>(go, "wdPhotoButton");
            Button(panel.wdPhotoButton.gameObject, panel, "TakeScreensShoot");
            Button(Child(panel.wdTopBar.gameObject, "btnEndPhotoMode"), panel, "EndPhotoMode");
            Button(Child(panel.wdTopBar.gameObject, "btnGoToCarStore"), panel, "GoToCarStore");
            panel.wdPhotoWindow = Child<UIWidget>(go, "wdPhotoWindow");
            // The photo window starts hidden, and the save button inside it is hidden along with
            // it.
            panel.wdPhotoWindow.gameObject.SetActive(false);
            GUIWdPhotoWindow window = panel.wdPhotoWindow.gameObject.AddComponent<GUIWdPhotoWindow>();
            window.wdNewPhoto = Child(window.gameObject, "wdNewPhoto");
            window.wdAlreadyTaken = Child(window.gameObject, "wdAlreadyTaken");
            // Panel and window share the same "wdAlreadyTaken" object, so either can show or hide
            // it.
            panel.wdAlreadyTaken = window.wdAlreadyTaken;
            panel.wdSaveButton = Child(window.gameObject, "wdSaveButton");
            Button(panel.wdSaveButton, panel, "SaveScreensShoot");
            panel.spFondo = Child<UISprite>(go, "spFondo");
            panel.spBottomLine = Child<UISprite>(go, "spBottomLine");
            panel.lblTitle = Child<UILabel>(go, "lbTitle");
            // These two objects, the top bar and the photo button, are the ones listed for hiding
            // while a screenshot is taken.
            panel.objectToHideScreenShoot = new[] { panel.wdTopBar.gameObject, panel.wdPhotoButton.gameObject };
            panel.screenshotLogic = go.AddComponent<ScreenshotLogic>();
            panel.screenshotLogic.screenShootDummy = Child<UITexture>(window.gameObject, "txScreenshot");
            // The saved-photo popup is passed as a factory to Engine.BuildPrefab. The object it
            // makes carries only a ClosePopUp.
            panel.popSavePhoto = Engine.BuildPrefab(() =>
            {
                GameObject popup = new GameObject("popPhotoSaved");
                popup.AddComponent<ClosePopUp>();
                return popup;
            });
            return go;
        }
    }
}
