/*
 * Runs its GUI refresh each time the widget is enabled.
 */
using UnityEngine;

public class GUIWdRankInfo : MonoBehaviour 
{
	[Header("GUI References")]
	public UILabel lbRankName;
    public UISprite spBackground;
    public UISprite spCurrentRank;

	private void OnEnable()
	{
        UpdateGUI();
	}

    private void UpdateGUI() {
    }
}
