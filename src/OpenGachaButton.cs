/*
 * Button handler that opens the gacha through the GUIWdTopBar singleton.
 */
using UnityEngine;

public class OpenGachaButton : MonoBehaviour {

	public void ShowGacha()
	{
		GUIWdTopBar.instance.ShowGacha();
	}
}
