using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// The settings, audio and photo part: in the first scene the player settings, the quality, the
/// device permissions, the photo spots' list and the audio object (the mixer's groups, the music,
/// the sound effects and the GUI sounds); in the game scene the photo mode (the free-view camera
/// panel of the HUD), the photo spots and their panels. Art is blank: a clip is a named silence.
/// </summary>
public static partial class GameScenes
{
    static partial void AddSettings(GameObject managers)
    {
        managers.AddComponent<ManagerPlayerSettigns>();
        managers.AddComponent<QualityManager>();
        managers.AddComponent<GrantPermission>();
        if (managers.GetComponent<ManagerAnalitycs>() == null)
        {
            managers.AddComponent<ManagerAnalitycs>();
        }
        Settings.AddPhotos(managers);
        Settings.AddAudio(managers);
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
        const string FreeViewInspector = "{\"zoomVelocity\":500,\"minimumFOV\":20,\"maximumFOV\":80,\"avoidWalls\":true,\"radius\":8}";

        static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

        static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static void AddPhotos(GameObject managers)
        {
            Photos photos = managers.AddComponent<Photos>();
            foreach (string id in PhotoIds)
            {
                photos.photoInfos.Add(new PhotoInfo { id = id });
            }
            ManagerPlayerProgress progress = managers.GetComponent<ManagerPlayerProgress>();
            if (progress != null && progress.photos == null)
            {
                progress.photos = photos;
            }
        }

        public static void AddAudio(GameObject managers)
        {
            GameObject audio = Child(managers, "Audio");

            ManagerAudio manager = audio.AddComponent<ManagerAudio>();
            manager.masterMixer = new AudioMixer { name = "MasterMixer" };
            manager.masterGroup.audioGroup = AudioGroup.MASTER;
            manager.musicGroup.audioGroup = AudioGroup.MUSIC;
            manager.fxGroup.audioGroup = AudioGroup.FX;
            manager.carFxGroup.audioGroup = AudioGroup.CAR_FX;
            manager.gameplayFxGroup.audioGroup = AudioGroup.GAMEPLAY_FX;
            manager.guiGroup.audioGroup = AudioGroup.GUI;

            EffectsAudioController effects = audio.AddComponent<EffectsAudioController>();
            effects.audioSources = new[] { Source(audio), Source(audio), Source(audio) };
            effects.audioSourceOneShoot = Source(audio);
            effects.rouletteClipsIn = new[] { Clip("roulette_in_1", 4f), Clip("roulette_in_2", 4f) };
            effects.rouletteClipsOut = new[] { Clip("roulette_out", 4f) };
            effects.rouletteClipsWin = Clip("roulette_win", 2f);
            effects.startRewindAS = Source(audio, Clip("rewind_start", 3f));
            effects.loopRewindAS = Source(audio, Clip("rewind_loop", 2f));
            effects.endRewindAS = Source(audio, Clip("rewind_end", 1f));

            GUIAudioController gui = audio.AddComponent<GUIAudioController>();
            gui.audioSource = Source(audio);
            gui.effectsAudioController = effects;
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
            music.mainMenuSource = Source(audio);
            music.freeRoamSource = Source(audio);
            music.interiorSource = Source(audio);
        }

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
        /// button opens (hidden until then).
        /// </summary>
        public static void AddPhotoMode()
        {
            Scene2GameLogic logic = Scene2GameLogic.instance;
            GameObject uiRoot = logic.uiRoot2Game.gameObject;

            GameObject orbitCamera = new GameObject("FreeViewCamera");
            orbitCamera.SetActive(false);
            orbitCamera.AddComponent<Camera>();
            RotateAround orbit = orbitCamera.AddComponent<RotateAround>();
            orbit.yawVelocity = FreeViewTurnVelocity;
            orbit.pitchVelocity = FreeViewTurnVelocity;
            JsonUtility.FromJsonOverwrite(FreeViewInspector, orbit);

            GameObject freeViewPanel = Child(uiRoot, "pnFreeView");
            freeViewPanel.SetActive(false);
            GUIPnFreeView freeView = freeViewPanel.AddComponent<GUIPnFreeView>();
            freeView.freeViewCamera = orbit;
            freeView.wdFreeViewElements = Child<UIWidget>(freeViewPanel, "wdFreeViewElements");
            GUIWdHUD hud = logic.pnHud.GetComponent<GUIWdHUD>();
            freeViewPanel.AddComponent<GUIFreePhotoController>().hud = hud;
            hud.pnFreeView = freeView;

            GUIWdPhotoEntryInfo entryInfo = PhotoEntryInfo(uiRoot);
            foreach (string id in PhotoIds)
            {
                GameObject spot = new GameObject("PhotoSpot_" + id);
                spot.SetActive(false);
                spot.AddComponent<BoxCollider>().isTrigger = true;
                PhotoEntryPointBehaviour entryPoint = spot.AddComponent<PhotoEntryPointBehaviour>();
                entryPoint.photoInfo = new PhotoInfo { id = id };
                entryPoint.entryInfo = entryInfo;
                spot.SetActive(true);
            }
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
            go.SetActive(false);
            GUIPhotoTrialController panel = go.AddComponent<GUIPhotoTrialController>();
            panel.wdTopBar = Child<UIWidget>(go, "wdTopBar");
            panel.wdPhotoButton = Child<UIWidget>(go, "wdPhotoButton");
            panel.wdPhotoWindow = Child<UIWidget>(go, "wdPhotoWindow");
            panel.wdPhotoWindow.gameObject.SetActive(false);
            GUIWdPhotoWindow window = panel.wdPhotoWindow.gameObject.AddComponent<GUIWdPhotoWindow>();
            window.wdNewPhoto = Child(window.gameObject, "wdNewPhoto");
            window.wdAlreadyTaken = Child(window.gameObject, "wdAlreadyTaken");
            panel.wdAlreadyTaken = window.wdAlreadyTaken;
            panel.wdSaveButton = Child(window.gameObject, "wdSaveButton");
            panel.spFondo = Child<UISprite>(go, "spFondo");
            panel.spBottomLine = Child<UISprite>(go, "spBottomLine");
            panel.lblTitle = Child<UILabel>(go, "lbTitle");
            panel.objectToHideScreenShoot = new[] { panel.wdTopBar.gameObject, panel.wdPhotoButton.gameObject };
            panel.screenshotLogic = go.AddComponent<ScreenshotLogic>();
            panel.screenshotLogic.screenShootDummy = Child<UITexture>(window.gameObject, "txScreenshot");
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
