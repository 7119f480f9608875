/// <summary>
/// Kind of stunt that AIMStuntDetect reports to its StuntReader.
/// </summary>
public enum StunType
{
	Drift,
	Air,
	Speeding,
	Scratch,
	Destroy,
	Drive,
	Burnout,
	BarrelRoll
}
