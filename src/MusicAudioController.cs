/*
 * Crossfades three background tracks, free roam, main menu and interior, by scene.
 * OnMainSceneLoaded flips a play flag for each track, and the Play methods start a source at
 * volume zero. One endless coroutine started in Start then ramps each source's volume up or down
 * every frame by fadeStep. Main menu and interior loop their first clip once at full volume; free
 * roam instead walks its clip list, timing each clip itself and moving to the next when it ends.
 */
using System.Collections;
using UnityEngine;

public class MusicAudioController : MonoBehaviour
{
    [Header("Clips de Audio")]
    public AudioClip[] mainMenuClips;

    public AudioSource mainMenuSource;
    public AudioClip[] freeRoamClips;

    public AudioSource freeRoamSource;
    public AudioClip[] interiorClips;

    public AudioSource interiorSource;
    int audioClipIndex;

    AudioClip selectedAudioClip;
    Coroutine musicCoroutine;
    public float fadeTime = 0.9f;
    /// <summary>
    /// Volume change per second, derived each frame from fadeTime.
    /// </summary>
    float fadeStep;

    bool playFreeRoam;
    float currentFreeRoamClipDuration;
    int freeRoamIndex;
    /// <summary>
    /// Unscaled seconds played of the current free-roam clip.
    /// </summary>
    float timeCounter;
    bool stoped;

    bool playMainMenu;
    float currentMainMenuClipDuration;

    bool playInterior;
    float currentInteriorClipDuration;

    void Start()
    {
        StartCoroutine(UpdateAudiosCoroutine());
    }

    void OnEnable()
    {
        Singleton<ManagerScenes>.instance.SubscribeToOnMainSceneLoaded(OnMainSceneLoaded);
    }

    void OnDisable()
    {
        if (Singleton<ManagerScenes>.instance != null)
        {
            Singleton<ManagerScenes>.instance.UnsubscribeToOnMainSceneLoaded(OnMainSceneLoaded);
        }
    }

    /// <summary>
    /// Passing false leaves the playing clip to the update loop, which fades it out.
    /// </summary>
    public void PlayFreeRoam(bool active)
    {
        // Requires at least one free-roam clip; the starting clip is random, and later ones follow
        // in order.
        playFreeRoam = active;
        if (!active)
        {
            return;
        }
        freeRoamIndex = Random.Range(0, freeRoamClips.Length);
        freeRoamSource.clip = freeRoamClips[freeRoamIndex];
        currentFreeRoamClipDuration = freeRoamSource.clip.length;
        freeRoamSource.volume = 0;
        timeCounter = 0;
        freeRoamSource.Play();
    }

    public void CheckFreeRoamClipTimeLeft()
    {
        timeCounter += Time.unscaledDeltaTime;
        // This is compared with unscaled time, so the switch follows real time even if
        // Time.timeScale changes. For example, a 120-second clip switches after 120 real seconds,
        // wrapping from the last index back to 0.
        if (timeCounter >= currentFreeRoamClipDuration)
        {
            freeRoamIndex++;
            if (freeRoamIndex >= freeRoamClips.Length)
            {
                freeRoamIndex = 0;
            }
            freeRoamSource.clip = freeRoamClips[freeRoamIndex];
            freeRoamSource.Play();

            currentFreeRoamClipDuration = freeRoamSource.clip.length;
            timeCounter = 0;
        }
    }

    void UpdateFreeRoamAudio()
    {
        if (playFreeRoam)
        {
            if (freeRoamSource.volume < 1f)
            {
                freeRoamSource.volume += Time.deltaTime * fadeStep;
            }
            else
            {
                // Looping stays off so the source does not repeat the clip;
                // CheckFreeRoamClipTimeLeft picks the next one.
                freeRoamSource.loop = false;
            }

            CheckFreeRoamClipTimeLeft();
        }
        else
        {
            // Fading out does not stop the source; once at zero it plays on silently with looping
            // off.
            if (freeRoamSource.volume > 0)
            {
                freeRoamSource.volume -= Time.deltaTime * fadeStep;
            }
            else
            {
                freeRoamSource.loop = false;
                // Clamps the overshoot of the last step back to exactly zero.
                freeRoamSource.volume = 0f;
            }
        }
    }

    public void PlayMainMenu(bool active)
    {
        playMainMenu = active;
        if (!active)
        {
            return;
        }
        mainMenuSource.clip = mainMenuClips[0];
        mainMenuSource.volume = 0;
        mainMenuSource.Play();
    }

    void UpdateMainMenuAudio()
    {
        if (playMainMenu)
        {
            if (mainMenuSource.volume < 1f)
            {
                mainMenuSource.volume += Time.deltaTime * fadeStep;
            }
            else
            {
                // The main menu loops its single clip once it reaches full volume.
                mainMenuSource.loop = true;
            }
        }
        else
        {
            if (mainMenuSource.volume > 0)
            {
                mainMenuSource.volume -= Time.deltaTime * fadeStep;
            }
            else
            {
                mainMenuSource.loop = false;
                mainMenuSource.volume = 0;
            }
        }
    }

    public void PlayInterior(bool active)
    {
        playInterior = active;
        if (!active)
        {
            return;
        }
        // Only the first interior clip is ever played.
        interiorSource.clip = interiorClips[0];
        interiorSource.volume = 0;
        interiorSource.Play();
    }

    void UpdateInteriorAudio()
    {
        if (playInterior)
        {
            if (interiorSource.volume < 1f)
            {
                interiorSource.volume += Time.deltaTime * fadeStep;
            }
            else
            {
                interiorSource.loop = true;
            }
        }
        else
        {
            if (interiorSource.volume > 0)
            {
                interiorSource.volume -= Time.deltaTime * fadeStep;
            }
            else
            {
                interiorSource.loop = false;
                interiorSource.volume = 0;
            }
        }
    }

    IEnumerator UpdateAudiosCoroutine()
    {
        while (true)
        {
            //FadeStep is the velocity on wich the volume changes
            fadeStep = 1f - fadeTime;
            // With fadeTime 0.9, fadeStep is 0.1, so a fade from 0 to 1 takes about ten seconds of
            // scaled time. Fades use Time.deltaTime, so they pause while Time.timeScale is zero.
            UpdateFreeRoamAudio();
            UpdateMainMenuAudio();
            UpdateInteriorAudio();
            yield return null;
        }
    }

    void OnMainSceneLoaded(MainScene mainScene)
    {
        // Each listed scene turns exactly one track on and the others off; other values change
        // nothing.
        switch (mainScene)
        {
            case MainScene.GAME:
                PlayFreeRoam(true);
                PlayMainMenu(false);
                PlayInterior(false);
                break;

            case MainScene.MAIN_MENU:
                PlayFreeRoam(false);
                PlayMainMenu(true);
                PlayInterior(false);
                break;

            case MainScene.CAR_STORE:
            case MainScene.WORKSHOP:
                PlayFreeRoam(false);
                PlayMainMenu(false);
                PlayInterior(true);
                break;
        }
    }
}
