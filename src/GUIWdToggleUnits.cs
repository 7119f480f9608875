using UnityEngine;

public class GUIWdToggleUnits : UIToggle
{
	
	public Units units;

	//En este caso, comprueba si el "unit" es el mismo que el de el settings y si lo es, activa el "check" para que el units se quede seleccionado.
	public void Initialize ()
	{
		// Same rule as the quality toggle: only the matching unit is checked.
		value = units == Singleton<ManagerPlayerSettigns>.instance.units;
	}

}
