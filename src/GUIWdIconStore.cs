using UnityEngine;

public class GUIWdIconStore : MonoBehaviour {

	//-----------------------------
	//			VARIABLES
	//-----------------------------

	public UIWidget wdAndroid;
	public UIWidget wdIOS;


	//-----------------------------
	//		  EVENTOS/FUNCIONES
	//-----------------------------

	void OnEnable () {
#if UNITY_IOS
		NGUITools.SetActive (wdAndroid.gameObject, false);
		NGUITools.SetActive (wdIOS.gameObject, true);
#else
		NGUITools.SetActive (wdAndroid.gameObject, true);
		NGUITools.SetActive (wdIOS.gameObject, false);
#endif
	}
}
