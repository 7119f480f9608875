/*
 * Drives a vehicle's audio: looping engine, brake and wind sources whose volumes follow the
 * vehicle state, plus one-shot starter, shift and backfire effects. Start assigns clips, starts
 * the loops silent and launches a coroutine. Every engineSoundUpdateRate seconds, that coroutine
 * sets both engine layers from the GasMotor's current volume and pitch and a smoothed throttle
 * value. Update sets the brake noise and FixedUpdate sets the wind, while the public methods
 * trigger the effects and set the max-RPM state.
 */
using UnityEngine;
using System.Collections;

public class SoundController:MonoBehaviour{
//----AUDIO CLIP SLOTS----//
	public AudioClip engineThrottle;
	public AudioClip engineNoThrottle;
	public AudioClip startEngine;
	public GameObject enginePosition;
	public AudioClip brakeNoise;
	public AudioClip skid;
	public AudioClip crashHiSpeed;
	public AudioClip crashLowSpeed;
	public AudioClip scrapeNoise;
	public AudioClip ABSTrigger;
	public AudioClip shiftTrigger;
	public AudioClip wind;
	public AudioClip rollingNoiseGrass;
	public AudioClip rollingNoiseSand;
	public AudioClip rollingNoiseOffroad;
	public AudioClip[] backFireAudio;
	public ParticleSystem[] backFireVisuals;

//----AUDIO SOURCES----//
	[Header("AUDIO SOURCES")]
	public AudioSource engineThrottleSource;
	public AudioSource engineNoThrottleSource;
	public AudioSource startEngineSource;
	public AudioSource brakeNoiseSource;
	AudioSource[] skidSource;
	AudioSource crashHiSpeedSource;
	AudioSource crashLowSpeedSource;
	AudioSource scrapeNoiseSource;
	AudioSource ABSTriggerSource;
	public AudioSource shiftTriggerSource;
	public AudioSource windSource;
	AudioSource[] rollingNoiseSource;
	public AudioSource backFireSource;

//----VOLUME ADJUSTMENTS----//
	public float startEngineVolume = 1.0f;
	public float startEnginePitch = 1.0f;
	public float brakeNoiseVolume = 0.2f;
	public float skidVolume = 1.0f;
	public float skidPitchFactor = 1.0f;
	public float crashHighVolume = 0.75f;
	public float crashLowVolume = 0.7f;
	public float scrapeNoiseVolume = 1.0f;
	public float ABSTriggerVolume = 0.2f;
	public float shiftTriggerVolume = 1.0f;
	public float windVolume = 1.0f;
	[Range(0,100)]
	public int shiftChangeBackFireProbability;
	[Range(0,100)]
	public int rpmPeaksFrecuencyAtMaxRPM;
	[Range(0,100)]
	public int backFireFrecuencyAtMaxRPM;
	public float backFireVolume = 0.8f;

	[Header("CAR COMPONENTS REFERENCE")]
	public VehicleParent vehicleParent;
	public GasMotor engine;
	public GearboxTransmission gearBoxTransmission;

	[Header("EFFECTS SETTINGS")]

	public float engineSoundUpdateRate = 0.05f;
	public float accelValueDecrementRate = 0.05f;
	public float minVolumeDropAtMaxRPM = 0.2f;
	public float maxVolumeDropAtMaxRPM = 0.5f;
	public float minVolumeGainAtMaxRPM = 0.2f;
	public float maxVolumeGainAtMaxRPM = 0.5f;
	public float minTimeBeteweenRPMDrops = 0.1f;
	public float maxTimeBeteweenRPMDrops = 0.3f;

	bool rimScraping;
	float volumeFactor;
	int i;
	int k;
	bool engineOn;

	bool engineAtMaxRPM;

	IEnumerator maxRPMcoroutine;

	public float accelValue;
	public float previousaccelValue;

	/// <summary>
	/// Looping sources are zeroed before playing so they start silent until volume code drives
	/// them; one-shot sources keep their volume for the caller to set.
	/// </summary>
	void SetAudioSource (AudioSource source, AudioClip clip, bool loop, bool playImmediately, Vector3 position){
		source.clip = clip;
		source.playOnAwake = false;


		if (loop) {
			source.volume = 0;
			source.loop = true;
		} else {
			source.loop = false;
		}

		if (playImmediately) {
			source.Play ();
		}


	}

    void Start()
    {
        Vector3 enginePos = Vector3.zero;

        if (enginePosition != null)
        {
            enginePos = enginePosition.transform.position;
        }

        SetAudioSource(engineThrottleSource, engineThrottle, true, true, enginePos);
        SetAudioSource(engineNoThrottleSource, engineNoThrottle, true, true, enginePos);
        SetAudioSource(brakeNoiseSource, brakeNoise, true, true, Vector3.zero);
        SetAudioSource(startEngineSource, startEngine, false, false, enginePos);
        // A one-shot source: the starter noise plays once each time the engine is turned on.
        startEngineSource.volume = startEngineVolume;
        startEngineSource.pitch = startEnginePitch;

        SetAudioSource(shiftTriggerSource, shiftTrigger, false, false, Vector3.zero);
        shiftTriggerSource.volume = shiftTriggerVolume;

        SetAudioSource(windSource, wind, true, true, Vector3.zero);

        StartCoroutine(EngineSound(engineSoundUpdateRate));
    }

    void Update()
    {
        //Brakes
        if (vehicleParent != null)
        {
            // Brake noise scales with brake input and mean wheel speed: input 1 at an average of 5
            // gives 0.5, times brakeNoiseVolume 0.2, so 0.1; the factor saturates at a speed of
            // 10.
            brakeNoiseSource.volume = Mathf.Clamp01(vehicleParent.brakeInput * Mathf.Abs(AverageWheelVelo()) * 0.1f) * brakeNoiseVolume;
        }

    }

    /// <summary>
    /// Mean of the magnitudes of the wheels' local velocities.
    /// </summary>
    float AverageWheelVelo()
    {
        float total = 0;
        foreach (Wheel wheel in vehicleParent.wheels)
        {



            total += wheel.localVel.magnitude;

        }
        return total / vehicleParent.wheels.Length;

    }

    void FixedUpdate()
    {
        //If we're using the editor, reflect changes dynamically.
        if (Application.isEditor)
        {
            if (shiftTriggerSource != null)
            {
                shiftTriggerSource.volume = shiftTriggerVolume;
            }
            if (ABSTriggerSource != null)
            {
                ABSTriggerSource.volume = ABSTriggerVolume;
            }
        }

        //Dynamic resources
        if (engine.targetDrive && windSource != null)
        {
            // A velocity of 100 with windVolume 1 gives 0.6, and the volume saturates above about
            // 167. It is only updated while the engine.targetDrive check passes and windSource
            // exists.
            windSource.volume = Mathf.Clamp01(Mathf.Abs(vehicleParent.velMag) * windVolume * 0.006f);
        }

    }

    public void ShiftGearAudioEffect()
    {
        if (engine != null)
        {
            if (!shiftTriggerSource.isPlaying) {
                shiftTriggerSource.PlayOneShot(shiftTrigger);
            }
            // Random.Range with ints excludes its upper bound, so the roll is 0..100: a
            // probability of 0 never backfires and 100 backfires on 100 of 101 rolls.
            if (Random.Range(0, 101) < shiftChangeBackFireProbability)
            {
                BackFireSoundEffect();
            }
        }

    }

    public void TurnEngineOnAudioEffect()
    {
        if (engine != null)
        {
            startEngineSource.Play();
        }


    }

	/// <summary>
	/// Defaults to true; passing false ends the max-RPM bursts.
	/// </summary>
	public void EngineAtMaxRPM(bool value = true)
	{
		engineAtMaxRPM = value;
	}

    IEnumerator EngineSound(float updateRate)
    {
        while (true)
        {
            accelValue = vehicleParent.accelInput;

            // Throttle rises at once but falls by accelValueDecrementRate per tick, floored at 0.
            // With the defaults, releasing full throttle takes about 20 ticks of 0.05 s, roughly
            // one second, to reach zero.
            if (accelValue >= previousaccelValue)
            {
                previousaccelValue = accelValue;
            }
            else
            {
                previousaccelValue -= accelValueDecrementRate;

                if (previousaccelValue <= 0)
                {
                    previousaccelValue = 0;
                }
            }

            if (engineAtMaxRPM)
            {
                // At max RPM, a tick that passes this roll adds a random gain to the throttle
                // layer and waits an extra random time between the two drop times. The gain holds
                // until the next tick rewrites the volume.
                if (Random.Range(0, 100) < rpmPeaksFrecuencyAtMaxRPM)
                {
                    // Fires when the roll is below the setting, so higher values give more
                    // backfires.
                    if (Random.Range(0, 100) < backFireFrecuencyAtMaxRPM) { BackFireSoundEffect(); }


                    engineThrottleSource.volume = engine.engineCurrentVolume * previousaccelValue + Random.Range(minVolumeGainAtMaxRPM, maxVolumeGainAtMaxRPM);
                    yield return new WaitForSeconds(Random.Range(minTimeBeteweenRPMDrops, maxTimeBeteweenRPMDrops));


                }
            }
            else
            {
                engineThrottleSource.volume = engine.engineCurrentVolume * previousaccelValue;
            }

            engineThrottleSource.pitch = engine.engineCurrentPitch;

            engineNoThrottleSource.pitch = engine.engineCurrentPitch;
            // The no-throttle layer takes the complement of the smoothed throttle, so the two
            // layers crossfade.
            engineNoThrottleSource.volume = engine.engineCurrentVolume * Mathf.Clamp01(1 - previousaccelValue);

            yield return new WaitForSeconds(updateRate);
        }

    }

    public void BackFireSoundEffect()
    {
        // One clip is picked at random for each call, while every backfire particle system plays.
        int i = Random.Range(0, backFireAudio.Length);
        foreach (ParticleSystem backFireFX in backFireVisuals)
        {
            backFireFX.Play();
        }

        backFireSource.PlayOneShot(backFireAudio[i], backFireVolume);
    }

}
