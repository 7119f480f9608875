/*
 * Destroys its own game object on start when the saved quality is LOW.
 */
using UnityEngine;

public class DestroyOnLowQuality : MonoBehaviour {

	void Start () {
		if (Singleton<ManagerPlayerSettigns>.instance.quality == Quality.LOW) {
			Destroy(gameObject);
		}
	}
}
