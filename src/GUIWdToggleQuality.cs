using UnityEngine;

public class GUIWdToggleQuality : UIToggle
{
	
	public Quality quality;

	//En este caso, comprueba si el quality es el mismo que el de el settings y si lo es, activa el "check" para que la calidad se quede seleccionado.
	public void Initialize ()
	{
		// Checked only on Initialize; later changes to the setting are not reflected until it is
		// called again.
		value = quality == Singleton<ManagerPlayerSettigns>.instance.quality;
	}

}
