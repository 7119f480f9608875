/*
 * Serializable preset data for the inspector: a skid-steer flag, a steering-limit flag and, for
 * each wheel, a bool array whose length the tooltips tie to the suspension toggle properties.
 */
using UnityEngine;

[System.Serializable]
public class PropertyTogglePreset{
	[Tooltip("Transmission is adjusted for skid steering?")]
	public bool skidSteerTransmission;
	[Tooltip("Must be equal to the number of wheels")]
	public IndividualPreset[] wheels;
	[Tooltip("Limit the steering range of wheels based on SteeringControl's curve?")]
	public bool limitSteer = true;
}
[System.Serializable]
public class IndividualPreset{
	[Tooltip("Must be equal to the SuspensionPropertyToggle properties array length")]
	public bool[] preset;
}
