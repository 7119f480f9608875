/*
 * Gives central access to six mixer groups, each wrapped in an AudioGroupController. Start
 * initializes every group before applying the volume stored in player settings, and finds the
 * EffectsAudioController on the same object so other code can reach it through this singleton.
 * Other components fetch a group by the AudioGroup enum, and Mute or Unmute act on all six at
 * once.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class ManagerAudio: Singleton<ManagerAudio>
{
    public const string MASTER_VOLUME = "MasterVol";
    public const string MUSIC_VOLUME = "MusicVol";
    public const string FX_VOLUME = "FxVol";
    public const string CAR_FX_VOLUME = "CarFxVol";
    public const string GAMEPLAY_FX_VOLUME = "GameplayFxVol";
    public const string GUI_VOLUME = "GuiFxVol";
    /// <summary>
    /// Mixer volumes are in decibels: -80 dB is the mixer's floor and 0 dB leaves the signal
    /// unchanged.
    /// </summary>
    public const float MINIMUN_VOL = -80.0f;
    public const float MAX_VOL = 0f;

    public AudioGroupController masterGroup;
    public AudioGroupController musicGroup;
    public AudioGroupController fxGroup;
    public AudioGroupController carFxGroup;
    public AudioGroupController gameplayFxGroup;
    public AudioGroupController guiGroup;
    public AudioMixer masterMixer;

    public EffectsAudioController effectsAudioController { get; set; }

    void Start()
    {
        // Init runs on all groups before any SetVol, so no group has its volume set before it is
        // initialized.
        masterGroup.Init();
        musicGroup.Init();
        fxGroup.Init();
        carFxGroup.Init();
        gameplayFxGroup.Init();
        guiGroup.Init();

        // This is null when no EffectsAudioController sits on this object.
        effectsAudioController = GetComponent<EffectsAudioController>();

        masterGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(masterGroup), true);
        musicGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(musicGroup), true);
        fxGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(fxGroup), true);
        carFxGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(carFxGroup), true);
        gameplayFxGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(gameplayFxGroup), true);
        guiGroup.SetVol(Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(guiGroup), true);
    }

    public AudioGroupController GetAudioGroupController(AudioGroup audioGroup)
    {
        AudioGroupController audioGroupController = null;

        // Values without a case leave the result null.
        switch (audioGroup)
        {
            case AudioGroup.MASTER:
                audioGroupController = masterGroup;
                break;
            case AudioGroup.MUSIC:
                audioGroupController = musicGroup;
                break;
            case AudioGroup.FX:
                audioGroupController = fxGroup;
                break;
            case AudioGroup.CAR_FX:
                audioGroupController = carFxGroup;
                break;
            case AudioGroup.GAMEPLAY_FX:
                audioGroupController = gameplayFxGroup;
                break;
            case AudioGroup.GUI:
                audioGroupController = guiGroup;
                break;
        }

        return audioGroupController;
    }

    public static float GetVolumeFromSlider(float vol)
    {

        // Maps a 0 to 1 slider value linearly to decibels: 0 gives -80, 0.5 gives -40 and 1 gives
        // 0. Lerp clamps inputs outside that range.
        return Mathf.Lerp(MINIMUN_VOL, MAX_VOL, vol);
    }

    public void Mute()
    {
        masterGroup.Mute();
        musicGroup.Mute();
        fxGroup.Mute();
        carFxGroup.Mute();
        gameplayFxGroup.Mute();
        guiGroup.Mute();
    }

    public void Unmute()
    {
        masterGroup.UnMute();
        musicGroup.UnMute();
        fxGroup.UnMute();
        carFxGroup.UnMute();
        gameplayFxGroup.UnMute();
        guiGroup.UnMute();
    }
}
