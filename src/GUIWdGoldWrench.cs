/*
 * Closes the game's pause through the assigned GUIControllerGame when Continue runs, and the
 * private purchase handler takes that same path by calling Continue.
 */
using UnityEngine;

public class GUIWdGoldWrench : MonoBehaviour
{
	
	public UILabel lbWrenchCounter;
	public UILabel lbChrono;
	public UILabel lblPrice;
	public UIWidget wdGenerate;
	public UISprite spCarIcon;
	public GUIControllerGame guiControllerGame;

	
	public void UpdateInfo (CarInfo carInfo)
	{


	}
	
	void Update ()
	{

	}


	
	public void RegenarBySC ()
	{
		
	}

	void RegeneraWhenPurchase ()
	{
		Continue ();
	}
	
	
	public void Continue ()
	{
		guiControllerGame.OnClosePause ();
	}
}
