/*
 * Marks an object for the radar: while enabled, it checks its distance to the player's selected
 * car at each interval and reports itself to RadarController when within threasholdDistance.
 */
using UnityEngine;
using System.Collections;

public class RadarElement : MonoBehaviour {

	public bool found;
	float timeToCheckDistance = .1f;
	public float threasholdDistance = 200f;
	/// <summary>
	/// Squared distance, compared with the squared threshold to avoid a square root; 200 gives a
	/// limit of 40000.
	/// </summary>
	public float sqrLenToPlayerCar {
		get;
		set;
	}
	public bool outOfRange {
		get;
		set;
	}

	void OnEnable ()
	{
		StartCoroutine(CheckDistanceIE());
	}

	IEnumerator CheckDistanceIE ()
	{
		while(Application.isPlaying)
		{
			// With no car or an inactive radar, nothing is updated and outOfRange keeps its last
			// value.
			if(Singleton<ManagerCarLoader>.instance.selectedCarTransform != null && RadarController.instace.gameObject.activeInHierarchy && Singleton<ManagerCarLoader>.instance.selectedCarTransform)
			{
				Vector3 vecFromSelectedCar = this.transform.position - Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
				sqrLenToPlayerCar = vecFromSelectedCar.sqrMagnitude;

				if(((sqrLenToPlayerCar)) <= threasholdDistance * threasholdDistance)
				{
					RadarController.instace.SetNearestElement(this);
					outOfRange = false;
				}
				else
					outOfRange = true;
			}
			yield return new WaitForSeconds(RadarController.TIME_TO_CHECK_DISTANCE);
		}
	}
}
