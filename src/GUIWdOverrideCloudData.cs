/*
 * Confirms the overwrite after a side is chosen in the conflict window. Init stores the chosen
 * PlayerPrefStore and whether it came from the cloud, and loads the matching localized message and
 * button text. OverrideDataFromCloud writes the cloud store into player prefs, or pushes the local
 * data to the cloud. NotOverrideData, also bound to the back button while the window is enabled,
 * has the cloud controller show the conflict data again. Both destroy the window.
 */
using UnityEngine;

public class GUIWdOverrideCloudData : MonoBehaviour {

	//-------------------------------------------------------
	//							Variables
	//-------------------------------------------------------
	public UILabel lblMessageInfo;
	public UILabel lblButtonInfo;

	PlayerPrefStore store;
	bool isCloud;
	//-------------------------------------------------------
	//							Eventos
	//-------------------------------------------------------
	void OnEnable () {
		// Requires the BackButton instance to exist when this window enables; only OnDisable
		// checks for null.
		Singleton<BackButton>.instance.AddAction (NotOverrideData);
	}

	void OnDisable () {
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.RemoveAction (NotOverrideData);
		}
	}

	public void Init(PlayerPrefStore store, bool isCloud){
		this.store = store;
		this.isCloud = isCloud;
		if (isCloud) {
			lblMessageInfo.text = Localization.Get ("permission_progress_conflict_keep_cloud_description");
			lblButtonInfo.text = Localization.Get ("permission_progress_conflict_keep_cloud_overwrite");
		} else {
			lblMessageInfo.text = Localization.Get ("permission_progress_conflict_keep_local_description");
			lblButtonInfo.text = Localization.Get ("permission_progress_conflict_keep_local_overwrite");
		}
	}

	public void OverrideDataFromCloud () {
		if (isCloud) {
			//Entonces sobreescribimos los datos con la cloud
			Logger.Log ("Sobreescribimos ");
			// Only this branch uses the stored PlayerPrefStore; the local branch sends nothing.
			Singleton<ManagerPlayerPrefs>.instance.cloudController.OverritePlayerPrefs (store);
		} else {
			//Entonces actualizamos los datos de la cloud con los locales
			Logger.Log ("Mantenemos y actualizamos la nube con copia local ");
			Singleton<ManagerPlayerPrefs>.instance.cloudController.OverriteCloudWithLocal ();
		}
		Destroy (gameObject);
	}

	public void NotOverrideData () {
		Logger.Log ("Descartamos posibilidad y volvemos al panel de conflicto");
		Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowConflictData ();
		Destroy (gameObject);
	}
}
