// Stand-in for the traffic package's TSTrafficSpawner: holds its settings; no traffic cars are spawned.
using UnityEngine;

public class TSTrafficSpawner : MonoBehaviour
{
    public int amount;
    public int totalAmountOfCars;
    public float despawnDistance = 60f;
    public Vector3 unusedCarsPosition;
}
