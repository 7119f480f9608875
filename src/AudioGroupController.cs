using System;

/// <summary>
/// Volume and mute of one mixer group.
/// </summary>
[Serializable]
public class AudioGroupController
{
    public AudioGroup audioGroup;
    public float initialVol;

    public bool muted { get; private set; }

    public void Init()
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }

    public void SetVol(float volNormalized, bool save)
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }

    public void Mute()
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }

    public void UnMute()
    {
        throw new NotImplementedException("settings, audio and photo, issue 10");
    }
}
