/*
 * Tone selector button. Inicialice stores the tone and shows its localized name, and that name is
 * reloaded on each localization change while the button is enabled. Refresh colours the button red
 * for a matching tone name and black otherwise, including for null.
 */
using UnityEngine;

public class GUIWdWorkshopTone : MonoBehaviour {

	public UISprite spToneButtonBackground;

	public UISprite spToneButtonBar;
	
	public UILabel lblName;

	private ColorToneInfo tone;

	void OnEnable() {
		Localization.onLocalize += Localize;

	}

	void OnDisable() {
		Localization.onLocalize -= Localize;
	}

	private void Localize() {
		lblName.text = Localization.Get (this.tone.nameTone);
	}

	public void Inicialice(ColorToneInfo tone) {

		this.tone = tone;
		
		lblName.text = Localization.Get (tone.nameTone);

	}


	public void Refresh(ColorToneInfo tone) {

		if(tone == null || this.tone.nameTone != tone.nameTone) {
			
			spToneButtonBackground.color = Singleton<GUIUtils>.instance.Negro;
			spToneButtonBar.color = Singleton<GUIUtils>.instance.Negro;
		}
		else{
			
			spToneButtonBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;
			spToneButtonBar.color = Singleton<GUIUtils>.instance.RojoReborde;
		}

	}
}
