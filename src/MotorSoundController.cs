/*
 * Layers looping engine clips so the mix follows one RPM value. Awake clones an AudioSource per
 * clip, plus one for the idle clip, from the required source's settings. It gives each clip a root
 * RPM at the centre of an equal band of the RPM range. After callers set the RPM, each Update sets
 * every source's volume through fadeCurve from its distance to that root, and shifts its pitch. A
 * second component instead mixes two sources from a GasMotor's normalized RPM and the throttle
 * value.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class MotorSoundController : MonoBehaviour {
	[SerializeField]
	AnimationCurve fadeCurve;



	float fadeRPMRange;
	[SerializeField]
	bool debug;

	[SerializeField]
	AudioClip motorIdleClip;

	[SerializeField]
	AudioClip[] motorSoundClips;

	public float motorMaxRPM = 1000;

	[Range(0, 100)]
	public float pitchChangeLimit = 50;

	public bool AlwaysFadeOut;

	public float idleRpmLimit = 100;

	public float minVolumeRPMClips = 0.15f;

	public bool Muted;

	AudioSource motorSound;
	AudioSource idleMotorSound;

	AudioSource[] motorSounds;

	/// <summary>
	/// A value of zero or less is replaced in Awake by the required source's volume, for both this
	/// and idleMaxVolume.
	/// </summary>
	public float motorMaxVolume;
	public float idleMaxVolume;

	float motorRootPitch;

	float motorRPM;

	float[] rootRPMs;

	float pitchMultiplier;
	float pitchRPMRange;

	/// <summary>
	/// First clip index that MotorSound fades; sources below it keep whatever volume they last had.
	/// </summary>
	int soundClipIndex;

	void Awake () {
		motorSound = GetComponent<AudioSource>();

		// motorSounds must be sized before the loop, because rootRPMByIndex divides by its length.
		motorSounds = new AudioSource[motorSoundClips.Length];
		rootRPMs = new float[motorSoundClips.Length];
		debug = false;

		for (int i = 0; i < motorSoundClips.Length; i++)
		{
			motorSounds[i] = SetupAudioSource(motorSound, motorSoundClips[i]);
			rootRPMs[i] = rootRPMByIndex(i);
		}
		idleMotorSound = new AudioSource();
		idleMotorSound = SetupAudioSource(motorSound, motorIdleClip);
		
		if (motorMaxVolume <= 0)
		{
			motorMaxVolume = motorSound.volume;
		}
		motorRootPitch = motorSound.pitch;

		if (idleMaxVolume <= 0)
		{
			idleMaxVolume = motorSound.volume;
		}
			
		// With 1000 max RPM and four clips, each fade band and pitch range spans 250 RPM, and a
		// clip's pitch offset reaches at most 0.25.
		fadeRPMRange = motorMaxRPM / (float) motorSoundClips.Length;
		pitchMultiplier = 1.0f / (float) motorSoundClips.Length;
		pitchRPMRange = motorMaxRPM / (float) motorSoundClips.Length;
	}

	void Update () {
		if (!Muted){

			MotorSound();
		}

	}

	public void MotorSetRPM(float rpm){
		motorRPM = Mathf.Clamp(rpm, 0, motorMaxRPM);

	}

	/// <summary>
	/// Maps a 0..1 value onto 0..motorMaxRPM and resets soundClipIndex so every clip takes part in
	/// fading again.
	/// </summary>
	public void SetRPMFromSlider(float ceroUno){
		soundClipIndex = 0;
		MotorSetRPM(Mathf.Lerp(0, motorMaxRPM, ceroUno));
	}

	public float MotorMaxRPM(){
		return motorMaxRPM;
	}
		
	void MotorSound(){

		if (motorSounds.Length == 1)
		{
			// With a single clip, the idle clip crossfades against it. The idle source's volume is
			// set only here and zeroed by MuteAll; otherwise it stays at the zero given in
			// SetupAudioSource.
			EspecialFade(idleMotorSound, motorSounds[0], motorRPM, rootRPMs[0]);
			MotorPitch(motorSounds[0], motorRPM, rootRPMs[0]);
		}
		else
		{
			for (int i = soundClipIndex; i < motorSounds.Length; i++)
			{

				MotorFade(motorSounds[i], motorRPM, rootRPMs[i]);

		
			}
			for (int i = 0; i < motorSounds.Length; i++)
			{

				MotorPitch(motorSounds[i], motorRPM, rootRPMs[i]);
			}
		}


	}

	void MotorFade(AudioSource motorSound, float rpm, float rootRPM){

		float rpmDifference = (rpm >= rootRPM) ? rpm - rootRPM : rootRPM - rpm;
		// Equal to 1 - rpmDifference / fadeRPMRange. With 250-RPM bands, a clip 125 RPM from its
		// root gets 0.5 and one a full band away gets 0. Anything farther goes negative, so
		// fadeCurve's shape below zero decides whether distant clips stay audible.
		float fadeRPMRatio = 1.0f - ((rpmDifference / ((fadeRPMRange) * .01f)) * .01f);
		motorSound.volume = motorMaxVolume * fadeCurve.Evaluate(fadeRPMRatio);



	}

	void EspecialFade(AudioSource idleSound, AudioSource motorSound, float rpm, float rootRPM){

		float rpmDifference = (rpm >= rootRPM) ? rpm - rootRPM : rootRPM - rpm;
	
		float fadeRPMRatio = 1.0f - ((rpmDifference / ((fadeRPMRange) * .01f)) * .01f);
		var curveResult = fadeCurve.Evaluate(fadeRPMRatio);
		motorSound.volume = motorMaxVolume * curveResult;
		// Idle takes the complement of the clip's curve value, so before scaling by their maxima
		// the two shares add up to one.
		idleSound.volume = idleMaxVolume  * (1-curveResult);


	}

	void MotorPitch(AudioSource motorSound, float rpm, float rootRPM)
	{
		float rpmDifference = (rpm >= rootRPM) ? rpm - rootRPM : rootRPM - rpm;
		// More than one range from the root, the pitch is left as it was last set.
		if (rpmDifference <= pitchRPMRange)
		{
			// With four clips and root pitch 1, an RPM 125 above a root gives an offset of 0.125,
			// so the pitch is 1.125 times pitchChangeLimit / 100, which is 0.5625 at 50.
			float pitchOffset = (pitchMultiplier * ((rpmDifference / ((pitchRPMRange) * .01f)) * .01f));

			motorSound.pitch = ((rpm >= rootRPM) ? motorRootPitch + pitchOffset : motorRootPitch - pitchOffset) * pitchChangeLimit / 100;
		}

	}
	float rootRPMByIndex(int index)
	{
		// Centre of the band: with 1000 max RPM and four clips, 250 * (index + 1) - 125 gives 125,
		// 375, 625 and 875.
		return motorMaxRPM / (float)motorSounds.Length * ((float)index + 1) - (motorMaxRPM / ((float)motorSounds.Length * 2));

	}
	/// <summary>
	/// Each new source copies the template's spatial, spread, mixer and doppler settings and starts
	/// looping at zero volume, so nothing is heard until a fade sets it.
	/// </summary>
	AudioSource SetupAudioSource(AudioSource audioSource, AudioClip clip)
	{
		AudioSource audioSourceRuntime = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;



		audioSourceRuntime.clip = clip;
		audioSourceRuntime.volume = 0;
		audioSourceRuntime.spatialBlend = audioSource.spatialBlend;
		audioSourceRuntime.spread = audioSource.spread;
		audioSourceRuntime.outputAudioMixerGroup = audioSource.outputAudioMixerGroup;
		audioSourceRuntime.dopplerLevel = audioSource.dopplerLevel;

		audioSourceRuntime.loop = true;
		audioSourceRuntime.Play();

		return audioSourceRuntime;
	}

	/// <summary>
	/// Muting also zeroes volumes, so after unmuting the sources stay silent until the next Update
	/// fade sets them.
	/// </summary>
	public void MuteAll(bool muteBool){
		Muted = muteBool;
		for (int i = 0; i < motorSounds.Length; i++)
		{
			motorSounds[i].mute = muteBool;

			if (muteBool == true){
				motorSounds[i].volume = 0;
			}
		}
		idleMotorSound.mute = muteBool;
		if (muteBool == true){
			idleMotorSound.volume = 0;
		}

	}
}
public class MotorSoundControllerAccell : MonoBehaviour
{


	//Motor Vars
	[Range(0,1)]
	public float UpDownChangeSmoothness;
	[Range(0,1)]
	public float HasStoppedSmoothness;

	public float engineNoThrottleVolume = 0.5f;
	public float engineNoThrottlePitchFactor = 1;
	public float engineThrottleVolume = 0.35f;
	public float engineThrottlePitchFactor = 1;


	float previousValue = 0;
	float currentValue = 0;


	float StopSmoothnessPositive;
	float StopSmoothnessNegative;

	float inputDiference;

	//Refs
	public bool UpAndDown = true;

	public AudioSource engineNoThrottleSource;
	public AudioClip engineNoThrottleClip;

	public AudioSource engineThrottleSource;
	public AudioClip engineThrottleClip;

	public AudioSource transmisionSource;

	void Start()
	{
	}

	public void Initialize(float maxRPM){



	}

	public void NuevoAudioMotorTest(GasMotor gasMotor, float actualAccell, float airPitch)
	{

		float rpmZeroOne = gasMotor.CalculateVisualRPMZeroOne();

		engineNoThrottleSource.volume = Mathf.Clamp01( (1-actualAccell) * engineNoThrottleVolume * rpmZeroOne);
		engineNoThrottleSource.pitch = 0.5f + engineNoThrottlePitchFactor * rpmZeroOne + airPitch;

		if (!engineNoThrottleSource.isPlaying)
		{
			engineNoThrottleSource.loop = true;
			engineNoThrottleSource.clip = engineNoThrottleClip;
			engineNoThrottleSource.Play();
		}

		// The throttle layer keeps a floor of one fifth of its volume with no throttle: accel 0.5,
		// RPM 0.8 and volume 0.35 give 0.14 plus 0.056, so 0.196.
		engineThrottleSource.volume = Mathf.Clamp01( (actualAccell) * engineThrottleVolume * rpmZeroOne + engineThrottleVolume * 0.2f * rpmZeroOne);
		engineThrottleSource.pitch = 0.5f + engineThrottlePitchFactor * rpmZeroOne + airPitch;

		if (!engineThrottleSource.isPlaying)
		{
			engineThrottleSource.loop = true;
			engineThrottleSource.clip = engineThrottleClip;
			engineThrottleSource.Play();
		}
	}
}
