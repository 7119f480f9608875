/*
 * Pulses a radar widget with sound and a colour flash at a rate that rises as the nearest radar
 * element gets closer. SetNearestElement keeps the closest reported element and starts two loops.
 * CheckDistanceToNearestElement turns distance into pulseFrequency, and EmitPulse plays a pulse
 * every 1/pulseFrequency seconds. When the element goes out of range, the distance loop clears it,
 * dims the widget and stops all coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RadarController : MonoBehaviour
{
	private static RadarController _instance;

	[Header("Habilita la interaccion con el radar")]
	public bool isAvailableInGame;

	public float closeDistance = 15f;

	public float minPulseFrequency = 1f;

	public float maxPulseFrequency = 4f;

	[Header("Propiedades")]
	public AnimationCurve frequencyCurve;

	public const float TIME_TO_CHECK_DISTANCE = 0.03f;

	private float timeToNextDistanceCalculate = 0.1f;

	private Coroutine radarAnimationCoroutine;

	private float pulseFrequency;

	private AudioSource audioSource;

	private float sqrCloseDistance;

	private RadarElement currentNearestElement;

	[Header("GUI References")]
	public Text radarOutiline;

	public UISprite radarShine;

	/// <summary>
	/// Lazily looks up the scene's RadarController the first time it is needed.
	/// </summary>
	public static RadarController instace
	{
		get
		{
			if (RadarController._instance == null)
			{
				RadarController._instance = UnityEngine.Object.FindObjectOfType<RadarController>();
			}
			return RadarController._instance;
		}
	}

	public void Awake()
	{
		this.pulseFrequency = this.minPulseFrequency;
		// Squared once here, so changing closeDistance after Awake has no effect.
		this.sqrCloseDistance = this.closeDistance * this.closeDistance;
		this.audioSource = base.GetComponent<AudioSource>();
	}

	private void OnEnable()
	{
		// Restarts both loops for a remembered element, stopping any still running first.
		if (this.currentNearestElement != null)
		{
			base.StopAllCoroutines();
			base.StartCoroutine(this.CheckDistanceToNearestElement());
			base.StartCoroutine(this.EmitPulse());
		}
	}

	public void SetNearestElement(RadarElement nearestElement)
	{
		// The first element starts the loops. Later ones replace it only when strictly closer.
		if (this.currentNearestElement == null)
		{
			base.StartCoroutine(this.CheckDistanceToNearestElement());
			base.StartCoroutine(this.EmitPulse());
			this.currentNearestElement = nearestElement;
		}
		else if (nearestElement.sqrLenToPlayerCar < this.currentNearestElement.sqrLenToPlayerCar)
		{
			this.currentNearestElement = nearestElement;
		}
	}

	private void PlayAnimation()
	{
		if (this.radarAnimationCoroutine != null)
		{
			base.StopCoroutine(this.radarAnimationCoroutine);
		}
		this.radarAnimationCoroutine = base.StartCoroutine(this.RadarAnimation());
	}

	private IEnumerator EmitPulse()
	{
		yield return new WaitForEndOfFrame();
		while (this.isAvailableInGame)
		{
			if (this.currentNearestElement != null)
			{
				this.audioSource.Play();
				this.PlayAnimation();
			}
			// The wait follows the current frequency. Example: 4 pulses per second gives 0.25 s.
			yield return new WaitForSeconds(1f / this.pulseFrequency);
		}
		yield break;
	}

	private IEnumerator RadarAnimation()
	{
		if (!this.isAvailableInGame)
		{
			yield break;
		}
		float elapsed = 0f;
		float interpolatedTime = 0f;
		Color initialColor = this.radarOutiline.color;
		Color targetColor = Singleton<GUIUtils>.instance.VerdeAguaClaro;
		float initialAlpha = this.radarShine.alpha;
		float targetAlpha = 1f;
		bool fadingIn = true;
		// Fades in over 0.1 s toward the highlight colour with full shine, then swaps endpoints
		// and fades back over another 0.1 s.
		while (interpolatedTime <= 1f)
		{
			elapsed += Time.deltaTime;
			interpolatedTime = elapsed / 0.1f;
			this.radarOutiline.color = Color.Lerp(initialColor, targetColor, interpolatedTime);
			this.radarShine.alpha = Mathf.Lerp(initialAlpha, targetAlpha, interpolatedTime);
			if (interpolatedTime >= 1f && fadingIn)
			{
				interpolatedTime = 0f;
				elapsed = 0f;
				targetColor = initialColor;
				initialColor = Singleton<GUIUtils>.instance.VerdeAguaClaro;
				initialAlpha = targetAlpha;
				targetAlpha = 0f;
				fadingIn = false;
			}
			yield return null;
		}
		yield break;
	}

	private IEnumerator CheckDistanceToNearestElement()
	{
		yield return new WaitForEndOfFrame();
		while (!this.currentNearestElement.outOfRange)
		{
			// Proximity is 4·closeDistance² over the squared distance. Example: with closeDistance
			// 15, an element 30 units away gives 1, and one 60 units away gives 0.25. The curve
			// maps this onto the frequency range.
			float proximity = this.sqrCloseDistance * 4f / this.currentNearestElement.sqrLenToPlayerCar;
			float curveValue = this.frequencyCurve.Evaluate(proximity);
			this.pulseFrequency = Mathf.Lerp(this.minPulseFrequency, this.maxPulseFrequency, curveValue);
			yield return new WaitForSeconds(TIME_TO_CHECK_DISTANCE);
		}
		this.currentNearestElement = null;
		this.radarOutiline.color = Singleton<GUIUtils>.instance.GrisClaroFill;
		this.radarShine.alpha = 0f;
		// Also stops this coroutine, so nothing more runs until a new element is set.
		base.StopAllCoroutines();
	}
}
