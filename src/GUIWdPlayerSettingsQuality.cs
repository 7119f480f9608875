using UnityEngine;

/// <summary>
/// Label for the graphics quality setting; only HIGH and LOW are handled, any other value leaves
/// the label unchanged.
/// </summary>
public class GUIWdPlayerSettingsQuality : MonoBehaviour {

	public UILabel lbText;


	//Eventos
	void OnEnable(){
		// Subscribing here and unsubscribing in OnDisable keeps a disabled widget off the
		// localization event, so a language switch never writes to a hidden label.
		Localization.onLocalize+= Refresh;

		UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.quality);
	}

	void OnDisable(){
		Localization.onLocalize-= Refresh;
	}

	//Se llama cuando el usuario apreta el boton para cambiar la calidad
	public void OnValueChange() {

		//Cogemos la calidad
		Quality newQuality = Quality.HIGH;
		// Toggles between the two values; any quality other than HIGH or LOW falls through and
		// becomes HIGH.
		switch (Singleton<ManagerPlayerSettigns>.instance.quality) {
		case Quality.HIGH:
			newQuality = Quality.LOW;
			break;
		case Quality.LOW:
			newQuality = Quality.HIGH;
			break;
		}

		//La guarda en la instancia del manager
		Singleton<ManagerPlayerSettigns>.instance.quality = newQuality;

		//Cambia el texto
		UpdateLabelColor(newQuality);

		//Aplica la calidad
		Singleton<QualityManager>.instance.ApplyQuality();
		
	}


	//METODO PRIVADO: Se encarga de cargar el texto segun la calidad
	private void UpdateLabelColor(Quality quality){
		// Despite the name this sets the localized text, not a color.
		switch (quality) {
			case Quality.HIGH:
				lbText.text= Localization.Get("settings_graphics_high");
				break;
			case Quality.LOW:
				lbText.text= Localization.Get("settings_graphics_low");
				break;
		}
	}

	private void Refresh(){
		UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.quality);
	}
}
