/*
 * Groups inspector references to UI widgets: the tutorial fade, the back button, the player info
 * and the progress widgets. It has no behavior.
 */
using UnityEngine;

public class GUIControllerPersistentElements : MonoBehaviour {
	//--------------------------
	//			MEMBERS
	//--------------------------
	// Tutorial Fade
	public UIWidget wdTutorialFade;

	// Back Button
	public UIWidget wdBackButton;
	
	[Header("pnPlayerProgress")]
	// PlayerInformation
	public UIWidget wdPlayerinfo;

	public UIWidget wdProgress;
}
