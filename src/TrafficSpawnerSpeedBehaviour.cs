/*
 * Each frame, stretches the traffic spawner's despawn distance and moves its pivot forward by the
 * same offset according to the selected car's speed. The speed is normalised against the car's top
 * speed, reshaped by velocityCurve, and mapped to an offset between zero and maxDespawnDistance
 * minus the starting despawn distance.
 */
using UnityEngine;

public class TrafficSpawnerSpeedBehaviour : MonoBehaviour 
{
    private float initialDespawnDistance;
    public float maxDespawnDistance = 160.0f;

    public AnimationCurve velocityCurve;

    private float initialSpawnerPivotPositionZ; 

    private CarStatus carStatusRef;

    public TSTrafficSpawner trafficSpawner;
    public Transform trafficSpawnerPivot;

    private float currentSpeed, maxSpeed;
    private float maxDespawnOffset;
    private float inverseLerpValue;
    private float curveResult;
    private float currentDespawnOffset;

    private Vector3 currentPivotPosition;

    void Start()
    {
        Initialize(Singleton<ManagerCarLoader>.instance.selectedCarStatus);
    }

    void Initialize(CarStatus carStatusReference)
    {
        initialDespawnDistance = trafficSpawner.despawnDistance;
        initialSpawnerPivotPositionZ = trafficSpawnerPivot.localPosition.z;
        carStatusRef = carStatusReference;

        // Example: a starting despawn distance of 100 with the default maximum of 160 gives an
        // offset range of 60.
        maxDespawnOffset = (maxDespawnDistance - initialDespawnDistance);

        // Without a car status, maxSpeed stays 0 and LateUpdate does nothing.
        if (carStatusRef)
            maxSpeed = carStatusRef.vehicleParentReference.topSpeed;
    }

    void LateUpdate()
    {
        if (carStatusRef)
        {
            currentSpeed = carStatusRef.vehicleParentReference.velMag;
            // InverseLerp clamps its result, so speeds above topSpeed count as 1.
            inverseLerpValue = Mathf.InverseLerp(0, maxSpeed, currentSpeed);
			curveResult = velocityCurve.Evaluate(inverseLerpValue);
            // Lerp clamps the curve result to 0–1, so the offset stays between 0 and
            // maxDespawnOffset. At half top speed with a linear curve and a range of 60, the
            // offset is 30, the despawn distance is 130, and the pivot sits 30 beyond its start.
            currentDespawnOffset = Mathf.Lerp(0, maxDespawnOffset, curveResult);

            trafficSpawner.despawnDistance = initialDespawnDistance + currentDespawnOffset;

            currentPivotPosition = trafficSpawnerPivot.localPosition;
            currentPivotPosition.z = initialSpawnerPivotPositionZ + currentDespawnOffset;
            trafficSpawnerPivot.localPosition = currentPivotPosition;
        }
    }
}
