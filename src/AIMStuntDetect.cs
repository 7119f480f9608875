using UnityEngine;

/// <summary>
/// Watches the car and reports its stunts to the current StuntReader: live through RegisterStun,
/// banked through RecordStun.
/// </summary>
public class AIMStuntDetect : MonoBehaviour
{
	public delegate void BreakableObjectHitCallBack(BreakablePropValue breakableInfo);

	public static event BreakableObjectHitCallBack OnBreakableObjectHit;

	public StuntReader stuntReader;

	public void SetStuntReader(StuntReader stuntReader)
	{
		this.stuntReader = stuntReader;
	}

	/// <summary>
	/// Turns stunt detection on or off.
	/// </summary>
	public void detecSkills(bool detect)
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
