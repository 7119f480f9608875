/*
 * Names a sprite after a car ID. Initialize must run first because it caches the UISprite;
 * otherwise UpdateGUI logs an error and leaves the sprite unchanged.
 */
using UnityEngine;

public class GUISpCarIcon : MonoBehaviour {
	//-----------------------------
	//			VARIABLES
	//-----------------------------
	private UISprite spCarIcon;

	//----------------------------------------
	//		  EVENTOS/FUNCIONES
	//----------------------------------------

	public void Initialize() {
		spCarIcon = GetComponent<UISprite>();
	}

	public void UpdateGUI(CarInfo carInfo) {

		if(spCarIcon == null) {
			Logger.LogError("ERROR SPRITE NO ENCONTRADO", Color.red, this.gameObject);
			return;
		}

		// A car ID of 3 gives the sprite name CarIcon3.
		spCarIcon.spriteName = "CarIcon" + carInfo.ID;
	}
}
