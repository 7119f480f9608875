/*
 * Persists player settings through ManagerPlayerPrefs under keys prefixed with the app's bundle
 * identifier, reading storage on every get and writing on every set with no cached copy. Enum
 * settings are stored as their names and parsed back with Enum.Parse, which throws on a stored
 * name the enum lacks. Font and notification changes raise events, while the language setter and
 * Start push the saved language to Localization.
 */
using UnityEngine;
using System;

public class ManagerPlayerSettigns : Singleton<ManagerPlayerSettigns> {

	public delegate void ChangeNotificationsCallBack(bool enable);
	public static event ChangeNotificationsCallBack OnChangeNotifications;

	public Font [] allFonts;
	public Font selectedFont;
	private int nextFontIndex = 0;
	#region AUDIO

	private string KEY_AUDIO {
		get {return Application.bundleIdentifier + "_Audio";}
	}

	public void SetAudioGroupVol(AudioGroup audioGroup, float volNormalized) {
		// The key is the prefix plus the group's name, the same key GetAudioGroupVol builds from
		// the controller's audioGroup, whose initialVol is returned until a value is saved.
		Singleton<ManagerPlayerPrefs>.instance.SetFloat(KEY_AUDIO + audioGroup, volNormalized);
	}

	public float GetAudioGroupVol(AudioGroupController audioGroup) {
		return Singleton<ManagerPlayerPrefs>.instance.GetFloat(KEY_AUDIO + audioGroup.audioGroup, audioGroup.initialVol);
	}

	#endregion

	public void ChangeFont(){
		// Selects the font at the current index and then advances, wrapping to 0; with three
		// fonts, successive calls pick 0, 1, 2, 0. An empty allFonts throws here.
		selectedFont = allFonts[nextFontIndex];
		nextFontIndex++;
		if (nextFontIndex >= allFonts.Length) {
			nextFontIndex = 0;
		}
		LaunchChangeFontEvent();
		// Runs after listeners have switched fonts, so fonts no longer referenced can be unloaded.
		Resources.UnloadUnusedAssets();
	}
	public delegate void ChangeFontCallBack();
	public event ChangeFontCallBack ChangeFontEvent;

	private void LaunchChangeFontEvent() {
		if (ChangeFontEvent != null) {
			ChangeFontEvent();
		}
	}

	#region QUALITY

	private string QUALITY {
		get {return Application.bundleIdentifier + "_Quality";}
	}

	public Quality quality {
		get { 
			string strQuality = Singleton<ManagerPlayerPrefs>.instance.GetString(QUALITY, Quality.HIGH.ToString());
			return (Quality)Enum.Parse(typeof(Quality), strQuality);
		} 

		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(QUALITY, value.ToString());
		}
	}

	#endregion

	#region UNITS

	private string UNITS {
		get {return Application.bundleIdentifier + "_Units";}
	}

	public Units units {
		get { 
			string strUnits = Singleton<ManagerPlayerPrefs>.instance.GetString(UNITS, Units.KMH.ToString());
			return (Units)Enum.Parse(typeof(Units), strUnits);
		} 

		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(UNITS, value.ToString());
		}
	}

	#endregion

	#region CAR_CAMERA
	private string KEY_CAR_CAMERA {
		get {return Application.bundleIdentifier + "_CAR_CAMERA";}
	}

	public CarCamera carCamera {
		get { 
			string strCarCamera = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_CAR_CAMERA, CarCamera.BACK_CAMERA.ToString());
			// An empty stored string falls back to BACK_CAMERA instead of reaching Enum.Parse,
			// which would throw on it.
			if (strCarCamera != null && strCarCamera.Length > 0) {
				return (CarCamera)Enum.Parse(typeof(CarCamera), strCarCamera);
			}
			return CarCamera.BACK_CAMERA;
		} 

		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_CAR_CAMERA, value.ToString());
		}
	}
	#endregion CAR_CAMERA

	#region LANGUAGE
	private string KEY_LANGUAGE {
		get {return Application.bundleIdentifier + "_Language";}
	}


	public Languages language {
		get { 
			// With nothing saved, the default comes from GetCodeFromSystemLanguage, so Languages
			// needs members named ES and EN for this parse.
			string strLanguage = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_LANGUAGE, GetCodeFromSystemLanguage());
			return (Languages)Enum.Parse(typeof(Languages), strLanguage);
		} 

		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_LANGUAGE, value.ToString());
			// Reads back through the getter, so Localization gets the name exactly as stored.
			Localization.language= language.ToString();
		}
	}

	public void NextLanguage() {
		int qtyLanguages = Enum.GetValues(typeof(Languages)).Length;

		int next = (int)language;
		next++;
		// Cycling assumes members numbered 0 to count-1: with three languages, 2 becomes 3, which
		// exceeds 2, so it wraps to 0.
		language = next <= qtyLanguages-1 ? (Languages)next : 0;
	}
	#endregion

	#region NOTIFICATIONS

	private string KEY_ENABLED_NOTIFICATIONS {
		get {return Application.bundleIdentifier + "_EnabledNotifications";}
	}

	public bool enabledNotifications {
		get { 
			int intResult = 1;

			// A missing or unparseable value counts as enabled; any number other than 1 counts as
			// disabled.
			if (!Int32.TryParse(Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_ENABLED_NOTIFICATIONS, "1"), out intResult)) {
				intResult = 1;
			}

			return intResult == 1 ? true : false;
		} 

		set {
			int intValue = value == true ? 1 : 0;
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_ENABLED_NOTIFICATIONS, intValue + string.Empty);
			if (OnChangeNotifications != null) {
				// Listeners get the value re-read from storage after the write.
				OnChangeNotifications(enabledNotifications);
			}
		}
	}

	#endregion

	#region DRIVE_CONTROL

	private string DRIVE_CONTROL {
		get {return Application.bundleIdentifier + "_DRIVE_CONTROL";}
	}

	public DriveControl driveControl {
		get { 
			string strDriveControl = Singleton<ManagerPlayerPrefs>.instance.GetString(DRIVE_CONTROL, DriveControl.ARROWS.ToString());
			return (DriveControl)Enum.Parse(typeof(DriveControl), strDriveControl);
		} 

		set {
			Singleton<ManagerPlayerPrefs>.instance.SetString(DRIVE_CONTROL, value.ToString());
		}
	}

	#endregion

	#region CALIBRATE_ACCELEROMETER

	private string CALIBRATE_ACCELEROMETER{
		get {return Application.bundleIdentifier + "_CALIBRATE_ACCELEROMETER";}
	}
	public float calibrate {
		get { 
			// Until a value is saved, the default is the current accelerometer x reading, so each
			// read can differ.
			return Singleton<ManagerPlayerPrefs>.instance.GetFloat(CALIBRATE_ACCELEROMETER, Input.acceleration.x);
		} 

		set {
			Singleton<ManagerPlayerPrefs>.instance.SetFloat(CALIBRATE_ACCELEROMETER, value);
		}
	}

	#endregion

	#region LANGUAGE

	public string GetCodeFromSystemLanguage() {
		SystemLanguage systemLanguaje = Application.systemLanguage;
		string result = string.Empty;

		// Only Spanish maps to ES; every other system language yields EN.
		switch (systemLanguaje) {
		case SystemLanguage.Spanish:
			result = "ES"; 
			break;
		case SystemLanguage.English:
		default:
			result = "EN"; 
			break;
		}

		return result;
	}
	#endregion

	void Start() {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Localization.language = language.ToString();
	}

	[Header("Debug - Numero Coches Trafico")]
	public int numeroCochesTrafico = 6;

}
