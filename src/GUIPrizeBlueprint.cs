/*
 * Draws a blueprint prize: its amount and an icon picked from the prize currency type. A hidden
 * prize shows a label with the icon turned edge-on until HideCorutine plays the reveal, which the
 * item runs with StartCoroutine after a claim.
 */
using UnityEngine;
using System.Collections;

public class GUIPrizeBlueprint : MonoBehaviour {

	public UILabel amount;

	public UISprite spIcon;

	public UILabel lbhide;
	public UISprite spShadowBottom;
	
	[Header("Fx")]
	public TweenRotation hideRotation;
	public TweenRotation iconRotation;

	public void Load(Prize prize, DailyRewardStates state){
		amount.text= ""+prize.amount;
		NGUITools.SetActive(spShadowBottom.gameObject, state == DailyRewardStates.CURRENT);

		// A hidden prize that is already claimed shows its icon without the label, with the hide
		// tween off.
		if(prize.isHide && state == DailyRewardStates.CLAIMED){
			NGUITools.SetActive(lbhide.gameObject, false);
			NGUITools.SetActive(spIcon.gameObject, true);
			hideRotation.enabled=false;
		}else if(prize.isHide){
			NGUITools.SetActive(lbhide.gameObject, true);
			NGUITools.SetActive(spIcon.gameObject, true);
			// Turning the icon 90 degrees around Y puts it edge-on, so it cannot be seen until the
			// reveal rotation runs.
			Quaternion rotation = spIcon.transform.rotation;
			rotation.eulerAngles= new Vector3(0f, 90f, 0f);
			spIcon.transform.rotation= rotation;
		}else{
			NGUITools.SetActive(lbhide.gameObject, false);
			NGUITools.SetActive(spIcon.gameObject, true);
			hideRotation.enabled=false;
			Quaternion rotation = spIcon.transform.rotation;
			rotation.eulerAngles= new Vector3(0f, 0, 0);
			spIcon.transform.rotation= rotation;
		}


		//Esto es una correccion del modelo de datos. Puede dar problemas
		spIcon.spriteName = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType (prize.currencyType);
	}

	//Metodos publicos
	public IEnumerator HideCorutine(){
		// Restarts the hide tween, waits 0.3 seconds, then restarts the icon tween, so the two
		// rotations play one after the other.
		hideRotation.ResetToBeginning ();
		hideRotation.enabled = true;
		yield return CoroutineUtil.WaitForUnscaledSeconds (0.3f);
		iconRotation.ResetToBeginning ();
		iconRotation.enabled = true;
	}

}
