using System;
using UnityEngine;

/// <summary>
/// Plays the GUI sounds through its AudioSource and holds the EffectsAudioController that plays
/// the roulette sounds. Sits on the ManagerAudio object.
/// </summary>
public class GUIAudioController : Singleton<GUIAudioController>
{
    [Serializable]
    public class GUIAudioClipEntry
    {
        public GUIAudioClip guiAudioClip;
        public AudioClip audioClip;
    }

    public AudioSource audioSource;
    public GUIAudioClipEntry[] clips;
    public EffectsAudioController effectsAudioController;

    /// <summary>
    /// Plays the clip set for that GUI sound once; nothing when none is set.
    /// </summary>
    public void PlayAudioClip(GUIAudioClip guiAudioClip)
    {
        foreach (GUIAudioClipEntry entry in clips)
        {
            if (entry.guiAudioClip == guiAudioClip)
            {
                audioSource.PlayOneShot(entry.audioClip);
                return;
            }
        }
    }
}
