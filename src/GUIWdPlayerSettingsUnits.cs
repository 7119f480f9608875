using UnityEngine;

/// <summary>
/// Label for the speed unit setting; KMH and MPH are the only handled values.
/// </summary>
public class GUIWdPlayerSettingsUnits : MonoBehaviour {
	
	public UILabel lbText;

	//Eventos
	void OnEnable(){
		Localization.onLocalize+= Refresh;

		// Draws the label at once so it is right before any localization event fires.
		Refresh();
	}
	
	void OnDisable(){
		Localization.onLocalize-= Refresh;
	}
	
	//Se llama cuando el usuario apreta el boton para cambiar las unidades
	public void OnValueChange() {
		
		//Cogemos las unidades
		Units newUnits = Units.KMH;
		// Flips KMH and MPH; an unknown value falls through and becomes KMH.
		switch (Singleton<ManagerPlayerSettigns>.instance.units) {
			case Units.KMH:
				newUnits = Units.MPH;
				break;
			case Units.MPH:
				newUnits = Units.KMH;
				break;
		}
		
		//La guarda en la instancia del manager
		Singleton<ManagerPlayerSettigns>.instance.units = newUnits;
		
		//Cambia el texto
		UpdateLabelColor(newUnits);

	}
	
	
	//METODO PRIVADO: Se encarga de cargar el texto segun las unidades
	private void UpdateLabelColor(Units units){
		switch (units) {
			case Units.KMH:
				lbText.text= Localization.Get("settings_km");
				break;
			case Units.MPH:
				lbText.text= Localization.Get("settings_mph");
				break;
		}
	}

	//Refresh on Localization
	private void Refresh(){
		UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.units);
	}

}
