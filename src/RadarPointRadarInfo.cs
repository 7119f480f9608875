/*
 * Per-point data: radarPointOrder names checkpoints and finalRadar ends the run.
 */
using UnityEngine;

public class RadarPointRadarInfo : MonoBehaviour {
	public int radarPointOrder;
	public bool finalRadar;
}
