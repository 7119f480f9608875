using UnityEngine;

/// <summary>
/// What kind of breakable a prop is, for the missions that count destroyed props.
/// </summary>
public class BreakablePropValue : MonoBehaviour
{
	public MissionBreakableType breakablePropType;
}
