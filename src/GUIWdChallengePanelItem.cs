/*
 * Colors a prize slot from its prize type and toggles a selection highlight. UpdatePrizes caches
 * the type's icon and color so that ItemSelected(false) can restore them. UpdatePrizes must
 * therefore run before the highlight is cleared.
 */
using UnityEngine;

public class GUIWdChallengePanelItem : MonoBehaviour {
	public UISprite prizeFrame;
	public UILabel prizeIcon;  	
	/// <summary>
	/// Holds the colors to restore after deselection; only UpdatePrizes sets it.
	/// </summary>
	private GUIUtils.IconAndColor lastIconAndColor;

	public void UpdatePrizes (Prize roulettePrice) {
		lastIconAndColor = Singleton<GUIUtils>.instance.GetCurrencyIconAndColor (roulettePrice.prizeType);
		prizeIcon.text = lastIconAndColor.icon;
		prizeFrame.color = lastIconAndColor.color;
		prizeIcon.color = lastIconAndColor.color;
	}

	public void ItemSelected(bool selected) {
		if (selected){
			prizeFrame.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
			prizeIcon.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
		} else {
			prizeFrame.color = lastIconAndColor.color;
			prizeIcon.color = lastIconAndColor.color;
		}
	}
}
