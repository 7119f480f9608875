using UnityEngine;

public class GUIWdLoginCanceled : MonoBehaviour {

	//-----------------------------
	//		  EVENTOS/FUNCIONES
	//-----------------------------

	public void LoginToGoogleServices () {
		// The callback is empty; the window closes right away, whatever the result of the login.
		Singleton<ManagerSocial>.instance.Login (Action, false);
		Destroy (gameObject);
	}

	/// <summary>
	/// Login needs a callback argument.
	/// </summary>
	void Action (bool success){
		//PONGO ESTO PORQUE FALTA, PERO NO HACE NADA
	}

	public void ContinueAnyway() {
		Destroy (gameObject);
	}
}
