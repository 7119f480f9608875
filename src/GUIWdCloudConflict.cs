/*
 * Lets the player choose between local and cloud save data when they conflict. Init keeps both
 * PlayerPrefStore snapshots and fills one CloudBoard per side with save date, hour, hard currency,
 * play time and device name. It also hides both selection marks and the accept button. ChooseLocal
 * or ChooseCloud marks one side, records the choice and shows the accept button. Accept passes the
 * chosen store to the cloud controller's ShowOverriteDatas and destroys the window. Pausing the
 * app clears the cloud prefs and destroys the window instead.
 */
using UnityEngine;

[System.Serializable]
public class CloudBoard {
	public UILabel lblDate;
	public UILabel lblHour;
	public UILabel lblHard;
	public UILabel lblTimePlayed;
	public UILabel lblDeviceName;
	public UISprite spSelected;
}

public class GUIWdCloudConflict : MonoBehaviour {
	//-------------------------------------------------------
	//							Variables
	//-------------------------------------------------------

	[Header ("Current Datas")]
	public CloudBoard currentData;
	[Header ("Cloud Datas")]
	public CloudBoard cloudData;
	[Header ("Boton Aceptar Cambios")]
	public UIWidget btnAccept;

	/// <summary>
	/// Accept can only be pressed after a choice, because Init hides the button until ChooseLocal
	/// or ChooseCloud shows it.
	/// </summary>
	private bool isCloud;
	private PlayerPrefStore currentDataPrefs;
	private PlayerPrefStore cloudDataPrefs;

	//-------------------------------------------------------
	//							Events
	//-------------------------------------------------------

	private void OnEnable () {
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.AddAction (BlockBackButton);
		}
	}

	private void OnDisable () {
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.RemoveAction (BlockBackButton);
		}
	}

	/// <summary>
	/// When the back button invokes it, it only registers itself again, so back leaves the window
	/// in place.
	/// </summary>
	private void BlockBackButton () {
		Singleton<BackButton>.instance.AddAction (BlockBackButton);
	}

	public void Init (PlayerPrefStore currentDataPrefs, PlayerPrefStore cloudDataPrefs) {
		this.currentDataPrefs = currentDataPrefs;
		this.cloudDataPrefs = cloudDataPrefs;
		FillPlayerPrefStore (currentDataPrefs, currentData);
		FillPlayerPrefStore (cloudDataPrefs, cloudData);
		NGUITools.SetActive (currentData.spSelected.gameObject, false);
		NGUITools.SetActive (cloudData.spSelected.gameObject, false);
		NGUITools.SetActive (btnAccept.gameObject, false);
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			Logger.Log ("GUIWdCloudConflict", "Removing data prefs");
			// Backgrounding the app discards the cloud prefs and the window, so no choice stays
			// pending.
			Singleton<ManagerPlayerPrefs>.instance.ClearCloudPrefs ();
			Destroy (gameObject);
		}
	}

	public void ChooseLocal () {
		Logger.Log ("GUIWdCloudConflict", "ChooseLocal ");
		NGUITools.SetActive (currentData.spSelected.gameObject, true);
		NGUITools.SetActive (cloudData.spSelected.gameObject, false);
		NGUITools.SetActive (btnAccept.gameObject, true);
		isCloud = false;
	}

	public void ChooseCloud () {
		Logger.Log ("GUIWdCloudConflict", "ChooseCloud ");
		NGUITools.SetActive (cloudData.spSelected.gameObject, true);
		NGUITools.SetActive (currentData.spSelected.gameObject, false);
		NGUITools.SetActive (btnAccept.gameObject, true);
		isCloud = true;
	}

	public void Accept () {
		Logger.Log ("GUIWdCloudConflict", "Accept ");
		if (isCloud) {
			Logger.Log ("GUIWdCloudConflict", "OnCloudReadData playerGlobalPlayTime: " + cloudDataPrefs.playerGlobalPlayTime);
		}
		Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowOverriteDatas (isCloud ? cloudDataPrefs : currentDataPrefs, isCloud);
		Destroy (gameObject);
	}

	public void FillPlayerPrefStore (PlayerPrefStore dataPrefs, CloudBoard cloudBoard) {
		try {
			// lastTimeSaved is read as a DateTime.ToBinary value. If FromBinary rejects it, the
			// catch writes unknow_ to both date and hour.
			System.DateTime dateTime = System.DateTime.FromBinary (dataPrefs.lastTimeSaved);
			// Day and month are not zero padded: day 5 of month 3 shows as 5/3/ followed by the
			// year.
			cloudBoard.lblDate.text = dateTime.Day + "/" + dateTime.Month + "/" + dateTime.Year;
			System.TimeSpan time = dateTime.TimeOfDay;
			// The time of day, in seconds, goes through Converter.SecondsToHhMm, and an H is
			// appended.
			cloudBoard.lblHour.text = Converter.SecondsToHhMm(time.TotalSeconds, false) + "H";
		} catch (System.Exception) {
			cloudBoard.lblDate.text = "unknow_";
			cloudBoard.lblHour.text = "unknow_";
		}
			
		// Appending an empty string turns the number into label text.
		cloudBoard.lblHard.text = dataPrefs.hardCurrency + "";
		cloudBoard.lblTimePlayed.text = Converter.SecondsToHhMm(dataPrefs.playerGlobalPlayTime, false);
		cloudBoard.lblDeviceName.text = dataPrefs.deviceName;
	}
}
