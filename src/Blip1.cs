using UnityEngine;

/// <summary>
/// Marker on the map: follows target when it has one, otherwise stays at position.
/// </summary>
public class Blip1 : MonoBehaviour
{
	public Vector3 position;

	public Transform target;
}
