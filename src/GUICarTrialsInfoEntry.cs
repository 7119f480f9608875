/*
 * Holds inspector-assigned labels and sprites for one entry and has no behaviour of its own.
 */
using UnityEngine;

public class GUICarTrialsInfoEntry : MonoBehaviour 
{
	[Header("GUI References")]
	public UILabel lbName;
	public UILabel lbProgress;
	public UISprite spProgressBar;
	public UISprite spBackground;
	public UISprite spBackgroundBar;
}
