/*
 * Shows a blueprint reward popup. When a blueprint is picked it plays a sound, waits half an
 * unscaled second, pauses the game, disables the back button, fills the card and fades the popup
 * in. After timeAutoShow unscaled seconds the card opens itself. One second after the card raises
 * its open event, the continue widget appears. Continue resumes the game, re-enables the back
 * button and hides the popup. Both event subscriptions live only between OnEnable and OnDisable.
 */
using UnityEngine;
using System.Collections;

public class GUIBluePrintController : MonoBehaviour {

	//-----------------------------
	//			VARIABLES
	//-----------------------------
	public UIWidget wdBluePrint;
	public UIWidget wdContinue;
	public GUIWdBluePrintItem guiWdBluePrintItem;
	/// <summary>
	/// Unscaled seconds the card stays face down before RevealCard opens it for the player.
	/// </summary>
	public float timeAutoShow = 5f;

	//-----------------------------
	//		  EVENTOS/FUNCIONES
	//-----------------------------
	void OnEnable () {
		ManagerBluePrint.OnBluePrintInfoPicked += OnBluePrintInfoPicked;
		GUIWdBluePrintItem.OnBluePrintOpen += OnBluePrintOpen;
		// The popup starts hidden and only appears through Picked.
		NGUITools.SetActive (wdBluePrint.gameObject, false);
	}

	void OnDisable () {
		ManagerBluePrint.OnBluePrintInfoPicked -= OnBluePrintInfoPicked;
		GUIWdBluePrintItem.OnBluePrintOpen -= OnBluePrintOpen;
		wdBluePrint.GetComponent<TweenAlpha> ().ResetToBeginning ();
	}

	void OnBluePrintInfoPicked(BluePrintInfo info) {
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.gachaReward);
		StartCoroutine (Picked (info));
	}

	public void Continue(){
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.rewindPositiv);
		Singleton<BackButton>.instance.enabled = true;
		Scene2GameLogic.instance.EndPause ();
		NGUITools.SetActive (wdBluePrint.gameObject, false);
	}

	IEnumerator Picked(BluePrintInfo info) {
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.5f);
		Singleton<BackButton>.instance.enabled = false;
		Scene2GameLogic.instance.Pause();
		guiWdBluePrintItem.UpdateInfo (info);
		NGUITools.SetActive (wdBluePrint.gameObject, true);
		// Continue stays hidden until the card opens, so the popup cannot be closed before the
		// reward is shown.
		NGUITools.SetActive (wdContinue.gameObject, false);
		wdBluePrint.GetComponent<TweenAlpha> ().PlayForward ();
		StartCoroutine (RevealCard ());
	}

	IEnumerator RevealCard() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(timeAutoShow);
		// Open does nothing if the card is already open, so this automatic reveal cannot grant the
		// reward a second time.
		guiWdBluePrintItem.Open ();
	}

	void OnBluePrintOpen() {
		StartCoroutine (OnBluePrintOpenCoroutine ());
	}

	IEnumerator OnBluePrintOpenCoroutine() {
		yield return CoroutineUtil.WaitForUnscaledSeconds(1);
		NGUITools.SetActive (wdContinue.gameObject, true);
	}
}
