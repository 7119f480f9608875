using UnityEngine;
using System.Collections;

[RequireComponent (typeof(Collider))]
public class BreakableProp : MonoBehaviour {


	public const float THRESHOLD_DISTANCE = 60.0f;
	public const int CRASHABLE_OFF_LAYER = 18; //Crashable layer, off (not generate physics)
	public const int ONLY_WITH_PLAYER_CAR_LAYER = 13; //Crashable layer, on, only with the player car
	public const int CRASHABLE_DETECTOR_LAYER = 19; //Crashable layer, on
	public const int DEFAULT_LAYER = 0; //Crashable layer
	public const int PLAYER_LAYER = 9; //Player layer
	public const int NO_PLAYER_CAR_LAYER = 21; //Crashable layer, on, only with all traffic cars
	public const int CRASHABLE_ON_LAYER = 20; //Crashable layer, on
	public float mass = 0.1f;
	public float drag = 0.1f;

	public bool physicsEnabled = false;
	public ScoreBreakableProp scoreBreakableProp;

	public bool crashed { get; set; }
	Transform carTransform;
	public BreakablePropChild[] pieces;
	public Collider myCollider;

	public SoundBreakableProp soundBreakableProp;

	/// <summary>
	/// If false, the pieces stop colliding with the player car after the crash.
	/// </summary>
	public bool collisionableAfterCrash = true;

	private bool checkDistanceCoroutineRunning;

	/// <summary>
	/// If the car does not exist yet, the prop waits for the instantiation event to get its
	/// transform.
	/// </summary>
	void Awake () {
		carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
		if (!carTransform) {
			ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;
		}


		if ( myCollider == null ) Logger.LogError("El padre del crashable no tiene un trigger... :( :( :(...", Color.red, this.gameObject);


	}

	void OnDisable () {
		StopAllCoroutines();
	}

	void OnCarInstantiated(Transform car){
		carTransform = car.transform;
		ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
	}

	/// <summary>
	/// Restart the crashable and all his children.
	/// </summary>
	public void Restart () {
		// Each piece's Rigidbody is removed so CreatePhysics can add one again on the next hit.
		foreach (var item in pieces) {
			Destroy (item.GetComponent<Rigidbody> ());
			item.GetComponent<BreakablePropChild> ().ResetState ();
		}

		myCollider.enabled = true;
		// Returns to the layer that generates no physics.
		gameObject.layer = CRASHABLE_OFF_LAYER;
		physicsEnabled = false;

		if ((bool)soundBreakableProp ) {
			soundBreakableProp.Reset ();
		}

		if ( (bool)scoreBreakableProp ) {
			scoreBreakableProp.ResetBreakablePropScore ();
		}
	}

	/// <summary>
	/// When the crash detector touches the crashable's trigger, generate his childrens rigidbody.
	/// </summary>
	/// <param name="other">Collisioned element.</param>
	protected virtual void OnTriggerEnter (Collider other) {
		// Only the crash detector layer triggers the break; then the prop collides only with the
		// player car.
		if (other.gameObject.layer == CRASHABLE_DETECTOR_LAYER) {
			CreatePhysics ();
			gameObject.layer = ONLY_WITH_PLAYER_CAR_LAYER;
			StartCoroutine (CheckCarDistance ());
			// The trigger turns off so one prop cannot create physics on its pieces twice.
			myCollider.enabled = false; //just in case
		}
	}

	public void CreatePhysics () {
		foreach (var item in pieces) {
			item.CreatePhysics (mass, drag);
		}
	}

	/// <summary>
	/// Sets a variable to true, to know that it was correctly crashed.
	/// </summary>
	public void Crash () {
		physicsEnabled = true;
	}

	/// <summary>
	/// Checked once a second: when the car is more than 60 units away, the prop restores itself and
	/// the loop stops.
	/// </summary>
	IEnumerator CheckCarDistance () {
		while (true) {
			if (Vector3.Distance (transform.position, carTransform.position) > THRESHOLD_DISTANCE) {
				Restart ();
				StopAllCoroutines ();
			}
			yield return new WaitForSeconds (1.0f);
		}
	}
}
