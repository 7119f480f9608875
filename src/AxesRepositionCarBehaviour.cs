using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Puts the car back on the road at its last safe point; tells the HUD when respawn is available.
/// While the car drives upright on its wheels a point is kept every pointInterval seconds (the last
/// maxPoints of them); once it has been on its side or roof, in the air, or stuck with the
/// accelerator pressed for timeToEnableReSpawn seconds, respawn becomes available.
/// </summary>
public class AxesRepositionCarBehaviour : MonoBehaviour
{
	public delegate void ResSpawnEnabledCallBack(bool enabled);

	public static event ResSpawnEnabledCallBack OnResSpawnEnabled;

	public float pointInterval = 1f;

	public int maxPoints = 3;

	public float timeToEnableReSpawn = 2f;

	public float stuckSpeed = 0.5f;

	private const float MIN_UPRIGHT = 0.7f;

	private readonly Queue<PointInteractionable> points = new Queue<PointInteractionable>();

	private VehicleParent vehicle;

	private float troubleTime;

	private float pointTime;

	private bool reSpawnEnabled;

	void Start()
	{
		vehicle = GetComponent<VehicleParent>();
		ResetPoints();
	}

	void Update()
	{
		bool upright = Vector3.Dot(transform.up, Vector3.up) >= MIN_UPRIGHT;
		bool grounded = System.Array.Exists(vehicle.wheels, x => x.grounded);
		bool stuck = vehicle.accelInput > 0f && vehicle.velMag < stuckSpeed;

		if (upright && grounded && !stuck)
		{
			troubleTime = 0f;
			pointTime += Time.deltaTime;
			if (pointTime >= pointInterval)
			{
				pointTime = 0f;
				AddPoint();
			}
		}
		else
		{
			troubleTime += Time.deltaTime;
		}

		SetReSpawnEnabled(troubleTime >= timeToEnableReSpawn);
	}

	/// <summary>
	/// Moves the car, stopped, to the oldest point kept, which becomes the only one.
	/// </summary>
	public void ReSpawn()
	{
		PointInteractionable point = points.Peek();
		transform.position = point.position;
		transform.rotation = point.rotation;
		vehicle.rb.velocity = Vector3.zero;
		vehicle.rb.angularVelocity = Vector3.zero;

		ResetPoints();
	}

	/// <summary>
	/// Forgets the points kept: where the car is now becomes the only one.
	/// </summary>
	public void ResetPoints()
	{
		points.Clear();
		troubleTime = 0f;
		pointTime = 0f;
		AddPoint();
		SetReSpawnEnabled(false);
	}

	void AddPoint()
	{
		if (points.Count == maxPoints)
		{
			points.Dequeue();
		}
		points.Enqueue(new PointInteractionable(transform));
	}

	void SetReSpawnEnabled(bool enabled)
	{
		if (enabled != reSpawnEnabled)
		{
			reSpawnEnabled = enabled;
			if (OnResSpawnEnabled != null)
			{
				OnResSpawnEnabled(enabled);
			}
		}
	}
}
