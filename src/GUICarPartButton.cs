/*
 * Holds an inspector reference to a car part info popup and exposes a public Sell entry point.
 */
using UnityEngine;

public class GUICarPartButton : MonoBehaviour {
	//--------------------------
	//			MEMBERS
	//--------------------------
	
	public GUICarPartInfoPopUp guiPopUpCarPartInfo;

	//------------------------------
	//			FUNCTIONS
	//-----------------------------
	
	public void Sell () {
	}

}
