/*
 * Colors the progress button: two reds from GUIUtils when pressed, and one shared black on both
 * sprites when unpressed.
 */
using UnityEngine;

public class GUIwdProgressButtonColors : MonoBehaviour
{
	public UISprite spSquareBase, spLineBaseV;

	public void ColorBottonPressed ()
	{
		spSquareBase.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		spLineBaseV.color = Singleton<GUIUtils>.instance.RojoReborde;
	}

	public void ColorBottonUnpressed ()
	{
		Color black = Singleton<GUIUtils>.instance.Negro;
		spLineBaseV.color = black;
		spSquareBase.color = black;
	}
}
