using UnityEngine;

/// <summary>
/// Marker on the map: follows target when it has one, otherwise stays at position. It is placed
/// each frame where its Minimap (a parent) shows that world point, kept inside the round minimap.
/// </summary>
public class Blip1 : MonoBehaviour
{
	public Vector3 position;

	public Transform target;

	private Minimap map;

	void Awake()
	{
		map = GetComponentInParent<Minimap>();
	}

	void LateUpdate()
	{
		Vector2 point = map.TransformPosition(target != null ? target.position : position);
		transform.localPosition = map.isMinimap ? map.MoveInside(point) : point;
	}
}
