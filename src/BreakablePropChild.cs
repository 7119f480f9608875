using UnityEngine;

public class BreakablePropChild : MonoBehaviour {

	public Quaternion initialRotation { get; set; }
	public Vector3 initialPosition { get; set; }
	public int initialLayer { get; set; }
	public BreakableProp parentBreakableProp;

	Rigidbody myRigidbody { get; set; }
	private bool crashChecked = false;

	/// <summary>
	/// The initial pose is taken in Start, so ResetState returns the piece to where it was first
	/// placed.
	/// </summary>
	void Start () {
		initialPosition = transform.position;
		initialRotation = transform.rotation;
		//The prefab default layer is 20. Don't touch please
		initialLayer = gameObject.layer; 
	}

	public void ResetState () {
		transform.rotation = initialRotation;
		transform.position = initialPosition;
		gameObject.layer = initialLayer;
		crashChecked = false;
	}

	/// <summary>
	/// Creates Rigidbody component, and change the mass, drag properties and sleeps right away.
	/// </summary>
	/// <param name="mass">Mass.</param>
	/// <param name="drag">Drag.</param>
	public void CreatePhysics (float mass, float drag) {

		myRigidbody = gameObject.AddComponent<Rigidbody> ();
		myRigidbody.mass = mass;
		myRigidbody.drag = drag;
		// Sleeps at once, so the pieces stay still until something hits them.
		myRigidbody.Sleep();
	}

	/// <summary>
	/// If isn't true, collisions with the car are inhibited.
	/// </summary>
	/// <param name="collisionableAfterCrash">If set to <c>true</c> collisionable after crash.</param>
	public void EnablePhysics (bool collisionableAfterCrash) {
		if (!collisionableAfterCrash) {
			gameObject.layer = BreakableProp.NO_PLAYER_CAR_LAYER;
		}

	}

	void OnCollisionEnter (Collision coll) {
		// crashChecked makes only the first collision after each reset count.
		if (!crashChecked) {
			if (parentBreakableProp == null) {
				Logger.LogError ("Crashable " + gameObject.name + " con variable parent nula");
				return;
			}
			if (!parentBreakableProp.crashed) {
				parentBreakableProp.Crash ();
			}
			EnablePhysics (parentBreakableProp.collisionableAfterCrash);
			crashChecked = true;
		}

	}
}
