/*
 * Holds inspector references to a top bar button's base sprites and its icon and text labels.
 */
using UnityEngine;

public class GUITopBarButtonColors : MonoBehaviour {
	//-------------------------------------
	//Sprites/UMG
	//-------------------------------------
	public UISprite spSquareBase;
	public UISprite spLineBaseV;
	public UILabel icon;
	public UILabel text;
	private Color lastBackGroundColor;
}
