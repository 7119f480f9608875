/*
 * Moves the game to the next language on each click and shows the matching flag.
 */
using UnityEngine;

public class GUIWdLanguageButton : MonoBehaviour 
{
	public UISprite spFlagIcon;	
	
	//====================================================
	//Unity Callbacks
	//====================================================
    private void OnEnable()
    {
		UpdateGUI();
    }
	
	//Selecciona siguiente idioma
	public void OnClick()
	{
		Singleton<ManagerPlayerSettigns>.instance.NextLanguage();	
		UpdateGUI();			
	}
	
	//Refresca la interfaz
	private void UpdateGUI()
	{
		// The flag sprite and the localization language both use the enum value's name, so each
		// language needs a sprite and a localization entry under that exact name.
		spFlagIcon.spriteName = Singleton<ManagerPlayerSettigns>.instance.language.ToString();
		Localization.language = Singleton<ManagerPlayerSettigns>.instance.language.ToString();		
	}    
}
