using UnityEngine;

public class GUIWdToggleDriveControl : UIToggle
{

	public DriveControl driveControl;

	//Other MonoBehaviour classes
	private GUIWdToogleState toogleState;

	/// <summary>
	/// Needs a GUIWdToogleState on the same object, or Activate will throw on a null reference.
	/// </summary>
	private void Awake(){
		toogleState = this.GetComponent<GUIWdToogleState> ();
	}

	//En este caso, comprueba si el drivecontrol es el mismo que el de el settings y si lo es, activa el "check" para que el coche se quede seleccionado.
	public void Initialize ()
	{
		// Sets the check from the stored setting; call after the settings manager has loaded.
		value = driveControl == Singleton<ManagerPlayerSettigns>.instance.driveControl;
	}

	public void Activate (bool enabled)
	{
		toogleState.Activate (enabled);
	}
}
