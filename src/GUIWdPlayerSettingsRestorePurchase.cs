/*
 * Settings button that logs in to the social service and restores purchases. On enable, an empty
 * player ID draws the grey connect look; any other ID draws the dark green connected look. Restore
 * logs in. On success it clears the cloud controller's disableCloudByConflictUser flag, restores
 * purchases and draws the connected look. On failure it draws the connect look.
 */
using UnityEngine;

public class GUIWdPlayerSettingsRestorePurchase : MonoBehaviour {

	//-------------------------------------------------------
	//					  Variables
	//-------------------------------------------------------
	public UILabel lbIcon;
	public UISprite spSquare;

	//-------------------------------------------------------
	//						Eventos
	//-------------------------------------------------------
	void OnEnable() {
		RefreshUser ();
	}

	public void Restore () {
		Singleton<ManagerSocial>.instance.Login (LoginCallBack, false);
	}

	void DrawCloudConnected(){
		lbIcon.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
		spSquare.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
	}

	void DrawClickToConnect(){
		lbIcon.color = Singleton<GUIUtils>.instance.GrisRebobinar;
		spSquare.color = Singleton<GUIUtils>.instance.GrisRebobinar;
	}

	void LoginCallBack(bool success){
		if (success) {
			// This clears the flag that GUIWdCloudConflictBetweenUser.ChooseLocal sets.
			Singleton<ManagerPlayerPrefs> .instance.cloudController.disableCloudByConflictUser = false;
			Singleton<ManagerBilling>.instance.RestorePurchase ();
			DrawCloudConnected ();
		} else {
			DrawClickToConnect ();
		}
	}

	private void RefreshUser (){
		// Only an empty player ID counts as not connected.
		if (Singleton<ManagerSocial>.instance.PlayerId() == string.Empty) {
			DrawClickToConnect ();
		} else {
			DrawCloudConnected ();
		}
	}
}
