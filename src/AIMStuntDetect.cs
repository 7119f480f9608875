using UnityEngine;

/// <summary>
/// Watches the car and reports its stunts to the current StuntReader: live through RegisterStun,
/// banked through RecordStun. Each physics step banks the speed (km/h), the distance driven (m) and
/// the burnout input; a drift is reported live with its distance so far and banked when it ends; a
/// jump (its seconds in the air), a barrel roll, a scratch and a broken prop (its signed score) are
/// reported once each.
/// </summary>
public class AIMStuntDetect : MonoBehaviour
{
	public delegate void BreakableObjectHitCallBack(BreakablePropValue breakableInfo);

	public static event BreakableObjectHitCallBack OnBreakableObjectHit;

	public StuntReader stuntReader;

	[Header("Drift")]
	public float driftMinSideSpeed = 3f;

	public float driftMinSpeed = 5f;

	[Header("Air")]
	public float minAirTime = 0.3f;

	private const float MS_TO_KMH = 3.6f;

	private VehicleParent vehicle;

	private bool detect;

	private float driftDistance;

	private float airTime;

	private float rollAngle;

	private Vector3 lastUp;

	void Awake()
	{
		vehicle = GetComponent<VehicleParent>();
	}

	public void SetStuntReader(StuntReader stuntReader)
	{
		this.stuntReader = stuntReader;
	}

	/// <summary>
	/// Turns stunt detection on or off; a drift or jump under way is dropped.
	/// </summary>
	public void detecSkills(bool detect)
	{
		this.detect = detect;
		driftDistance = 0f;
		airTime = 0f;
		rollAngle = 0f;
	}

	void FixedUpdate()
	{
		if (!detect)
		{
			return;
		}

		float step = Time.fixedDeltaTime;
		float speed = vehicle.velMag;

		stuntReader.RecordStun(StunType.Speeding, speed * MS_TO_KMH);
		stuntReader.RecordStun(StunType.Drive, speed * step);
		stuntReader.RecordStun(StunType.Burnout, vehicle.burnout);

		if (System.Array.Exists(vehicle.wheels, x => x.grounded))
		{
			if (airTime >= minAirTime)
			{
				Report(StunType.Air, airTime);
			}
			airTime = 0f;
			rollAngle = 0f;
			lastUp = transform.up;

			DetectDrift(speed, step);
		}
		else
		{
			EndDrift();
			airTime += step;
			DetectBarrelRoll();
		}
	}

	/// <summary>
	/// A drift is sliding sideways at driftMinSideSpeed or more while going at driftMinSpeed or more.
	/// </summary>
	void DetectDrift(float speed, float step)
	{
		if (speed >= driftMinSpeed && Mathf.Abs(vehicle.localVelocity.x) >= driftMinSideSpeed)
		{
			driftDistance += speed * step;
			stuntReader.RegisterStun(StunType.Drift, driftDistance);
		}
		else
		{
			EndDrift();
		}
	}

	void EndDrift()
	{
		if (driftDistance > 0f)
		{
			stuntReader.RecordStun(StunType.Drift, driftDistance);
			driftDistance = 0f;
		}
	}

	/// <summary>
	/// Each whole turn of the car about its length while in the air is one barrel roll.
	/// </summary>
	void DetectBarrelRoll()
	{
		rollAngle += Vector3.SignedAngle(lastUp, transform.up, transform.forward);
		lastUp = transform.up;

		if (Mathf.Abs(rollAngle) >= 360f)
		{
			rollAngle -= Mathf.Sign(rollAngle) * 360f;
			Report(StunType.BarrelRoll, 1f);
		}
	}

	void Report(StunType stun, float quantity)
	{
		stuntReader.RegisterStun(stun, quantity);
		stuntReader.RecordStun(stun, quantity);
	}

	void OnCollisionEnter(Collision collision)
	{
		if (detect)
		{
			Report(StunType.Scratch, 1f);
		}
	}

	/// <summary>
	/// The car breaking a scoring prop reports its score once, until the prop is restored.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		ScoreBreakableProp prop = other.GetComponent<ScoreBreakableProp>();
		if (!detect || prop == null || prop.broken)
		{
			return;
		}

		prop.broken = true;
		Report(StunType.Destroy, prop.score);

		BreakablePropValue breakableInfo = prop.GetComponent<BreakablePropValue>();
		if (breakableInfo != null && OnBreakableObjectHit != null)
		{
			OnBreakableObjectHit(breakableInfo);
		}
	}
}
