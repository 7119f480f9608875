/*
 * Shows a car unlock prize icon picked from its currency type, with the bottom shadow only on the
 * current day.
 */
using UnityEngine;

public class GUIPrizeCarUnlock : MonoBehaviour {

	public UISprite spIcon;

	public UISprite spShadowBottom;

	public void Load(Prize prize, DailyRewardStates state){
		spIcon.spriteName = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType (prize.currencyType);
		NGUITools.SetActive(spShadowBottom.gameObject, state == DailyRewardStates.CURRENT);
	}
}
