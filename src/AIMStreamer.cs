/*
 * Each frame, this marks streaming zones as active when their colliders are hit, either by rays
 * fanned out from a center point or by a sphere around it, and then tells every zone to load or
 * unload. Zones are looked up whenever none are held yet, and each is indexed by the world-space
 * center of its collider bounds, so a hit is matched back to its zone through that center.
 * LateUpdate runs three steps in order: the two hit passes set flags in actualActiveZones, and
 * ProcessZones reads those flags and clears them.
 */
using UnityEngine;
using System.Collections;

public class AIMStreamer : MonoBehaviour {

	public Transform bubbleCenter;
	public string streamingLayerName = string.Empty;
	public float bubbleRadius = 25f;
	public int visibilityRays = 3;
	public float rayMaxDistance = 200f;
	public int hitsBuffer = 10;
	
	private RaycastHit[] hits;
	private AIMStreamingZone[] zones;
	private Hashtable zonePositions;
	
	private int playerLayer;
	private int streamingLayer;
	
	private bool[] actualActiveZones;

	private Vector3 actualDirection = Vector3.zero;
	private Vector3 actualForward = Vector3.zero;
	private Vector3 actualRight = Vector3.zero;
	private Vector3 actualOrigin = Vector3.zero;

	private object zoneIndex;

	// Use this for initialization
	void Start () {
		// Turns the layer index into a single-bit mask for the physics queries.
		streamingLayer = 1 << LayerMask.NameToLayer(streamingLayerName);
		hits = new RaycastHit[hitsBuffer];
	}

	void LoadStreamingZones(){
		zones = AIMStreamingZone.FindObjectsOfType<AIMStreamingZone>();
		actualActiveZones = new bool[zones.Length];
		zonePositions = new Hashtable();

		for(int i = 0; i < zones.Length; i++){
			actualActiveZones[i] = false;
			// Hashtable.Add throws if two zones share the same bounds center.
			zonePositions.Add(zones[i].GetComponent<Collider>().bounds.center, i);
		}
	}

	
	// Update is called once per frame
	void LateUpdate () {

		if(zones == null || zones.Length <= 0)
			LoadStreamingZones();

		CheckDirections();
		CheckBubble();
		ProcessZones();

	}

	void CheckDirections(){

		int p = -1;
		float angleUnit = 1f / visibilityRays;
		float angle = 0f;

		actualOrigin = bubbleCenter.position;
		// The origin and directions are flattened to y = 0, so the rays travel in the ground
		// plane.
		actualOrigin = new Vector3(actualOrigin.x,0,actualOrigin.z);
		actualForward = bubbleCenter.forward;
		actualForward = new Vector3(actualForward.x,0,actualForward.z);
		actualRight = (bubbleCenter.right * 1.2f);
		actualRight = new Vector3(actualRight.x,0,actualRight.z);

		for(int i = 1; i <= visibilityRays; i++){

			p *= -1;
			// With visibilityRays = 3, i = 1, 2, 3 gives p = 1, -1, 1 and angle = 0, -1/3, 1/3:
			// one ray straight ahead, then one to each side, skewed by the 1.2-scaled right
			// vector.
			angle = p * Mathf.FloorToInt(i * .5f) * angleUnit;

			actualDirection = actualForward + (angle * actualRight);
			// Only up to hitsBuffer hits are reported per cast.
			ExploreHits(Physics.RaycastNonAlloc(actualOrigin, actualDirection, hits, rayMaxDistance, streamingLayer));

		}
	}

	void CheckBubble(){
		// A near-zero cast distance makes this act as an overlap test of the sphere at
		// bubbleCenter.
		ExploreHits(Physics.SphereCastNonAlloc(bubbleCenter.position,bubbleRadius, Vector3.up, hits, 0.001f , streamingLayer));
	}

	void ExploreHits(int successfulHits){
		for(int i = 0; i < successfulHits; i++){

			// The lookup uses exact Vector3 equality of bounds centers; a collider that is not
			// registered yields null and is skipped.
			zoneIndex = zonePositions[hits[i].collider.bounds.center];
			if(zoneIndex != null)
				actualActiveZones[(int)zoneIndex] = true;

		}
		zoneIndex = null;
	}

	void ProcessZones(){

		Application.backgroundLoadingPriority = ThreadPriority.Low;

		if(zones.Length <= 0)
			return;

		int i = 0;

		AIMStreamingZone zone;

		for(i = 0; i < zones.Length; i++){

			zone = zones[i];
			
			if(!actualActiveZones[i])
				zone.UnloadZone();
			else
				zone.LoadZone();

			// Clearing each flag means the next frame starts with no active zones.
			actualActiveZones[i] = false;
		}
	}

}
