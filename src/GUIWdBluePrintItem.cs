/*
 * A blueprint card that starts face down and flips to reveal a reward. UpdateInfo stores the
 * prize, sets its name and icon, rewinds the flip tween, resets the face widget's rotation and
 * re-enables the click collider. Open acts once per UpdateInfo. It starts the flip, plays a sound,
 * raises the static OnBluePrintOpen event, grants the reward and disables the collider. After 0.15
 * unscaled seconds it shows and scales up the win shadow and the face widget.
 */
using UnityEngine;
using System.Collections;

public class GUIWdBluePrintItem : MonoBehaviour {

	//-----------------------------
	//			VARIABLES
	//-----------------------------

	public delegate void BluePrintOpenCallBack();
	public static event BluePrintOpenCallBack OnBluePrintOpen;

	public TweenRotation tweenRotationDown;
	public BoxCollider2D boxCollider;

	[Header("Widget")]
	public UIWidget wdFaceUp;

	[Header("Image")]
	public UISprite spIcon;
	public UISprite spShadowWin;

	[Header("Labels")]
	public UILabel lbName;

	private BluePrintInfo prize;
	/// <summary>
	/// Guards Open so each prize is granted once; only UpdateInfo sets it back to false.
	/// </summary>
	private bool open = false;

	//-----------------------------
	//		  EVENTOS/FUNCIONES
	//-----------------------------

	public void UpdateInfo(BluePrintInfo prize) {
		this.prize = prize;
		open = false;

		if (lbName) {
			lbName.text = Localization.Get (Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType (prize.currencyType));
		}

		spIcon.spriteName = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType (prize.currencyType);
		tweenRotationDown.ResetToBeginning ();
		Quaternion rotation = wdFaceUp.transform.rotation;
		// The face widget goes back to a Y rotation of -90 degrees, the starting pose for the next
		// flip.
		rotation.eulerAngles = new Vector3 (0, -90, 0);
		wdFaceUp.transform.rotation = rotation;

		GetComponent<BoxCollider2D> ().enabled = true;
		NGUITools.SetActive (spShadowWin.gameObject, false);
	}

	public void Open () {
		if (!open) {
			tweenRotationDown.PlayForward ();
			// This runs as soon as the tween starts, not when it finishes, so the reward and event
			// fire at the start of the flip.
			OpenAfterRotate ();
			open = true;
		}
	}

	private void OpenAfterRotate () {
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.cardPick);

		// The null check covers the case where no listener is subscribed.
		if (OnBluePrintOpen != null) {
			OnBluePrintOpen ();
		}

		prize.GiveReward ();

		GetComponent<BoxCollider2D> ().enabled = false;
		StartCoroutine (openCoroutine ());
	}

	IEnumerator openCoroutine() {
		spShadowWin.GetComponent<TweenScale> ().ResetToBeginning ();
		wdFaceUp.GetComponent<TweenScale> ().ResetToBeginning ();
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.15f);
		NGUITools.SetActive (spShadowWin.gameObject, true);
		spShadowWin.GetComponent<TweenScale> ().PlayForward ();
		wdFaceUp.GetComponent<TweenScale> ().PlayForward ();
	}
}
