/*
 * Shows a hard currency prize amount, with the bottom shadow only on the current day.
 */
using UnityEngine;

public class GUIPrizeHardCurrency : MonoBehaviour {

	public UILabel amount;
	
	public UISprite spIcon;

	public UISprite spShadowBottom;
	

	public void Load(Prize prize, DailyRewardStates state){
		amount.text= ""+prize.amount;
		NGUITools.SetActive(spShadowBottom.gameObject, state == DailyRewardStates.CURRENT);
	}
}
