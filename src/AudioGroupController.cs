using System;
using UnityEngine.Audio;

/// <summary>
/// Volume and mute of one mixer group. The volume (0..1) goes to the group's exposed parameter of
/// ManagerAudio's mixer in decibels; a muted group is at the minimum.
/// </summary>
[Serializable]
public class AudioGroupController
{
    public AudioGroup audioGroup;
    public float initialVol = 1f;

    private AudioMixer mixer;
    private string parameter;
    private float volume;

    public bool muted { get; private set; }

    /// <summary>
    /// Finds the mixer and the group's exposed parameter; the group starts unmuted.
    /// </summary>
    public void Init()
    {
        mixer = Singleton<ManagerAudio>.instance.masterMixer;
        switch (audioGroup)
        {
            case AudioGroup.MASTER:
                parameter = ManagerAudio.MASTER_VOLUME;
                break;
            case AudioGroup.MUSIC:
                parameter = ManagerAudio.MUSIC_VOLUME;
                break;
            case AudioGroup.FX:
                parameter = ManagerAudio.FX_VOLUME;
                break;
            case AudioGroup.CAR_FX:
                parameter = ManagerAudio.CAR_FX_VOLUME;
                break;
            case AudioGroup.GAMEPLAY_FX:
                parameter = ManagerAudio.GAMEPLAY_FX_VOLUME;
                break;
            case AudioGroup.GUI:
                parameter = ManagerAudio.GUI_VOLUME;
                break;
        }
        muted = false;
    }

    /// <summary>
    /// Sets the volume, kept in the player settings when save is true. A new volume ends a mute.
    /// </summary>
    public void SetVol(float volNormalized, bool save)
    {
        volume = volNormalized;
        muted = false;
        if (save)
        {
            Singleton<ManagerPlayerSettigns>.instance.SetAudioGroupVol(audioGroup, volNormalized);
        }
        Apply();
    }

    /// <summary>
    /// Mutes the group, or unmutes it when it is already muted.
    /// </summary>
    public void Mute()
    {
        muted = !muted;
        Apply();
    }

    public void UnMute()
    {
        muted = false;
        Apply();
    }

    private void Apply()
    {
        mixer.SetFloat(parameter, muted ? ManagerAudio.MINIMUN_VOL : ManagerAudio.GetVolumeFromSlider(volume));
    }
}
