/// <summary>
/// Car camera setting: rear or interior view; the CHRONOS values only re-parent the exterior rig.
/// </summary>
public enum CarCamera
{
	BACK_CAMERA,
	INNER_CAMERA,
	CHRONOS_CAMERA,
	NO_CHRONOS_CAMERA
}
