/*
 * Plays sound effects over ManagerAudio's mixer groups in two separate systems. The rewind system
 * mutes music and car effects, then chains a start source into a looping source and finishes with
 * a third, all through timed volume fades. The roulette system feeds clip lists through
 * StartMusic, one sequence at a time, and crossfades by taking whichever pooled source is free
 * while the previous one is still fading out. OnlyRewindLoop and StopChronosSound call
 * StopAllCoroutines, which also halts any roulette sequence and pending fades.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class EffectsAudioController : MonoBehaviour
{
    [Header("Audio Source")]
    public AudioSource[] audioSources;

    public AudioSource audioSourceOneShoot;
    /// <summary>
    /// Holds the last source StartMusic gave a clip to; RouletteBucleStop stops it.
    /// </summary>
    AudioSource currentAudioSource;
    AudioSource nextAudioSource;

    [Header("Clips de Audio Roulette")]
    public AudioClip[] rouletteClipsIn;

    public AudioClip[] rouletteClipsOut;

    public AudioClip rouletteClipsWin;

    [Header("Audio Sources Chronos")]
    public AudioSource startRewindAS;

    public AudioSource loopRewindAS;
    public AudioSource endRewindAS;

    int audioClipIndex;
    AudioClip selectedAudioClip;
    Coroutine musicCoroutine;
    /// <summary>
    /// Duration in seconds of the one-argument fades used by the roulette music.
    /// </summary>
    private float fadeTime = 0.9f;

    void Start()
    {

    }

    public void PlayStartRewind()
    {
        // Only groups not already muted are muted here, while Unmute restores both groups
        // unconditionally.
        if (!Singleton<ManagerAudio>.instance.musicGroup.muted)
        {
            Singleton<ManagerAudio>.instance.musicGroup.Mute();
        }

        if (!Singleton<ManagerAudio>.instance.carFxGroup.muted)
        {
            Singleton<ManagerAudio>.instance.carFxGroup.Mute();
        }

        StartCoroutine(RewindSoundCycle());
    }
    public void Unmute()
    {
        Singleton<ManagerAudio>.instance.musicGroup.UnMute();
        Singleton<ManagerAudio>.instance.carFxGroup.UnMute();
    }

    public void muteCarEffects()
    {
        Singleton<ManagerAudio>.instance.carFxGroup.Mute();
        Singleton<ManagerAudio>.instance.gameplayFxGroup.Mute();
    }

    public void unMuteCarEffects()
    {
        Singleton<ManagerAudio>.instance.carFxGroup.UnMute();
        Singleton<ManagerAudio>.instance.gameplayFxGroup.UnMute();
    }

    public void muteMusic()
    {
        Singleton<ManagerAudio>.instance.musicGroup.Mute();
    }

    public void unmuteMusic()
    {
        Singleton<ManagerAudio>.instance.musicGroup.UnMute();
    }

    IEnumerator RewindSoundCycle()
    {
        startRewindAS.loop = false;
        startRewindAS.Play();
        FadeIn(startRewindAS, 1);

        while (startRewindAS.time < (startRewindAS.clip.length - 1.0f)) yield return null;

        // Reached once one second remains in the start clip. The one-second fade-out and fade-in
        // overlap, so the loop takes over without a gap.
        FadeOut(startRewindAS, 1);
        // Calling Stop before Play restarts the loop clip from its beginning, even if it was
        // already playing.
        loopRewindAS.Stop();
        loopRewindAS.Play();
        FadeIn(loopRewindAS, 1);
        loopRewindAS.loop = true;
    }

    public void FinishRewindCycle()
    {
        FadeOut(startRewindAS, 1f);
        FadeOut(loopRewindAS, 1f);
        endRewindAS.Play();
        FadeIn(endRewindAS, 1f);
    }

    public void OnlyRewindLoop()
    {
        // Halts every coroutine on this component, including fades and a pending RewindSoundCycle,
        // before the loop fades out over two seconds.
        StopAllCoroutines();
        loopRewindAS.Play();
        FadeOut(loopRewindAS, 2f);
    }

    public void StopChronosSound()
    {
        StopAllCoroutines();

        startRewindAS.Stop();
        loopRewindAS.Stop();
        endRewindAS.Stop();
    }

    void FadeOut(AudioSource audioSource, float fadeTime)
    {
        StartCoroutine(FadeInOutIE(false, audioSource, fadeTime));
    }

    void FadeIn(AudioSource audioSource, float fadeTime)
    {
        StartCoroutine(FadeInOutIE(true, audioSource, fadeTime));
    }

    IEnumerator FadeInOutIE(bool fadeIn, AudioSource audioSource, float fadeTime)
    {
        float timeCounter = 0;
        float fadeAmout = 0;
        // A fade-in lerps volume from 0 to 1 and a fade-out from 1 to 0. With fadeTime 1 at 60
        // frames per second the loop runs about 61 frames, and Lerp clamps the last, overshooting
        // step to the end value.
        int start = fadeIn ? 0 : 1;
        int end = !fadeIn ? 0 : 1;

        while (fadeAmout <= 1)
        {
            // Unscaled time keeps fades moving when Time.timeScale is changed or zero.
            timeCounter += Time.unscaledDeltaTime;
            fadeAmout = timeCounter / fadeTime;

            audioSource.volume = Mathf.Lerp(start, end, fadeAmout);

            yield return null;
        }

        // This fade-out stops the source but keeps its clip, unlike Fade, which also clears it.
        if (!fadeIn)
            audioSource.Stop();
    }

    public void PlayRouletteIn()
    {
        PlayMusic(rouletteClipsIn, false);
    }

    public void PlayRouletteOut()
    {
        PlayMusic(rouletteClipsOut, false);
    }

    public void PlayRouletteWin()
    {
        if (musicCoroutine != null)
        {
            StopCoroutine(musicCoroutine);
        }
        // Each pass stops one playing source, so the loop ends once every pooled source is silent.
        while (IsPlaying())
        {
            var playing = GetPlayingAudioSource();
            playing.Stop();
            playing.clip = null;
        }
        audioSourceOneShoot.clip = rouletteClipsWin;
        audioSourceOneShoot.Play();
    }

    public void Stop()
    {
        // Only the first playing source found is stopped.
        if (IsPlaying())
        {
            var playing = GetPlayingAudioSource();
            playing.Stop();
            playing.clip = null;
        }
    }

    /// <summary>
    /// Returns null when every source is busy; StartMusic then waits for a fade-out to free one.
    /// </summary>
    AudioSource GetFreeAudioSource()
    {
        AudioSource freeAudioSource = null;
        foreach (var audioSource in audioSources)
        {
            // A source counts as free when it is idle or has no clip, so one still fading out with
            // its clip set stays busy.
            if (!audioSource.isPlaying || (audioSource.clip == null))
            {
                freeAudioSource = audioSource;
                break;
            }
        }
        return freeAudioSource;
    }

    AudioSource GetPlayingAudioSource()
    {
        AudioSource playingAudioSource = null;
        foreach (var audioSource in audioSources)
        {
            if (audioSource.isPlaying)
            {
                playingAudioSource = audioSource;
                break;
            }
        }
        return playingAudioSource;

    }

    bool IsPlaying()
    {
        bool isPlaying = false;
        foreach (var audioSource in audioSources)
        {
            isPlaying |= audioSource.isPlaying;
        }
        return isPlaying;

    }
    public void RouletteBucleStop()
    {
        if (currentAudioSource)
        {
            currentAudioSource.Stop();
        }
    }

    void PlayMusic(AudioClip[] music, bool FadeOutEnd)
    {
        // Only one clip sequence runs at a time; the old one's playing source fades out while the
        // new sequence starts.
        if (musicCoroutine != null)
        {
            StopCoroutine(musicCoroutine);
        }

        if (IsPlaying())
        {
            var playing = GetPlayingAudioSource();
            FadeOut(playing);

        }
        musicCoroutine = StartCoroutine(StartMusic(music, FadeOutEnd));
    }

    void FadeIn(AudioSource audioSource)
    {
        if (audioSource)
        {
            StartCoroutine(Fade(true, audioSource));
        }
    }

    void FadeOut(AudioSource audioSource)
    {
        if (audioSource)
        {
            StartCoroutine(Fade(false, audioSource));
        }
    }

    IEnumerator Fade(bool fadeIn, AudioSource audioSource)
    {
        float timeCounter = 0;
        float fadeAmout = 0;
        int start = fadeIn ? 0 : 1;
        int end = !fadeIn ? 0 : 1;

        while (fadeAmout <= 1)
        {
            timeCounter += Time.unscaledDeltaTime;
            fadeAmout = timeCounter / fadeTime;

            audioSource.volume = Mathf.Lerp(start, end, fadeAmout);

            yield return null;
        }
        // Clearing the clip after a fade-out is what marks the source free again for
        // GetFreeAudioSource.
        if (!fadeIn)
        {
            audioSource.Stop();
            audioSource.clip = null;
        }
    }

    IEnumerator StartMusic(AudioClip[] audioClips, bool FadeOutEnd)
    {

        var audioSource = GetFreeAudioSource();
        for (audioClipIndex = 0; audioClipIndex < audioClips.Length; audioClipIndex++)
        {
            // 1 - Get Clip
            selectedAudioClip = audioClips[audioClipIndex];

            // 2 - Get Free audio Source        
            while (GetFreeAudioSource() == null) yield return null;
            // After a fade-out starts, the previous source keeps its clip until the fade ends, so
            // the next clip lands on another source and the two overlap.
            audioSource = currentAudioSource = GetFreeAudioSource();
            audioSource.clip = selectedAudioClip;
            // 3 - Play
            audioSource.Play();

            FadeIn(audioSource);
            // 4 - Wait
            while (audioSource.time <= (selectedAudioClip.length - 2.5f)) yield return null;

            // 5 - FadeOut
            if ((audioClipIndex < audioClips.Length - 1) || (FadeOutEnd))
            {
                // The last clip fades out only when FadeOutEnd is set; otherwise it plays to its
                // end. The wait above leaves 2.5 seconds of clip, longer than the 0.9-second fade.
                FadeOut(audioSource);
            }

            // 6 - Go to next clip
        }
    }

}
