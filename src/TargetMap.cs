/*
 * Follows the selected car for the map: Update copies the car's position at y 0 and its yaw alone,
 * while Init and OnCarInstantiated copy the car's full pose.
 */
using UnityEngine;

public class TargetMap : MonoBehaviour {
	bool loaded = false;
	// Use this for initialization
	public void Init () {
		transform.position = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
		transform.rotation = Singleton<ManagerCarLoader>.instance.selectedCarTransform.rotation;
		loaded = true;
	}
	
	void Update () {
		Vector3 vec = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
		vec.y = 0f;
		transform.position = vec;
		// Scaling by Vector3.up zeroes x and z, so Euler angles (10, 90, 5) become (0, 90, 0).
		transform.eulerAngles = Vector3.Scale(Singleton<ManagerCarLoader>.instance.selectedCarTransform.eulerAngles, Vector3.up);
	}

	void OnCarInstantiated(Transform selectedCarTransform) {
		loaded = true;
		transform.position = selectedCarTransform.position;
		transform.rotation = selectedCarTransform.rotation;
	}
}
