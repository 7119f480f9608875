/*
 * Shows one day cell of the daily reward calendar: a "day N" label plus one state widget, chosen
 * from the shared ManagerDailyReward actives array at the given position.
 */
using UnityEngine;

public class GUIDayInfo : MonoBehaviour {

	[Header("Label")]
	public UILabel lbDay;
	
	[Header("Widgets")]
	public UIWidget claimDay;

	public UIWidget claimed;
	public UIWidget next;
	public UIWidget fade;

	[Header("CarReward Shadows")]
	public UIWidget wdShadows;

	public void Load(int position){
		// Position is zero-based, so position 0 is shown as day 1.
		lbDay.text= Localization.Get("day")+" "+(position+1);

		DailyRewardStates state = Singleton<ManagerDailyReward>.instance.data.actives[position];

		switch (state) {
		case DailyRewardStates.CLAIMED :
				NGUITools.SetActive(claimDay.gameObject, false);
				NGUITools.SetActive(claimed.gameObject, true);
				NGUITools.SetActive(next.gameObject, false);
				NGUITools.SetActive(fade.gameObject, false);
				// wdShadows may be left unset on a prefab, hence the null check; only the CURRENT
				// state shows it.
				if(wdShadows != null) NGUITools.SetActive(wdShadows.gameObject, false);
			break;
			
		case DailyRewardStates.CURRENT :
				NGUITools.SetActive(claimDay.gameObject, true);
				NGUITools.SetActive(claimed.gameObject, false);
				NGUITools.SetActive(next.gameObject, false);
				NGUITools.SetActive(fade.gameObject, false);
				if(wdShadows != null) NGUITools.SetActive(wdShadows.gameObject, true);
			break;
		
		// CURRENT_NOT_ENABLE falls through and looks exactly like NOT_REACHED; a state matching no
		// case leaves every widget as it was.
		case DailyRewardStates.CURRENT_NOT_ENABLE : //Same
			
		case DailyRewardStates.NOT_REACHED :
				NGUITools.SetActive(claimDay.gameObject, false);
				NGUITools.SetActive(claimed.gameObject, false);
				NGUITools.SetActive(next.gameObject, true);
				NGUITools.SetActive(fade.gameObject, true);
				if(wdShadows != null) NGUITools.SetActive(wdShadows.gameObject, false);
			break;
			
		}
	}
	
	
}
