/*
 * Decides when to show a rate-us prompt and persists that state as JSON in _ManagerRateUs. Car
 * level-ups and car unlocks each set a one-time milestone and show the panel. LoadRatePopUp shows
 * it again once both are set while a chronometer is available, and RemindMeLater counts refusals
 * and restarts that chronometer. Handlers are bound in OnEnable and unbound in OnDisable, and Load
 * rebuilds chronometer and state on start and on each auto-load signal.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class _ManagerRateUs {
	public bool firstUpgrade;
	public bool secondCardPurchased;
	public int timesShowed;
	public bool isRate;
	public _ManagerRateUs () {
		this.firstUpgrade = false;
		this.secondCardPurchased = false;
		this.timesShowed = 0;
		this.isRate = false;
	}
}


public class ManagerRateUs : Singleton<ManagerRateUs>, ITimeable {
	private const string ANDROID_PREFIX = "market://details?id=";
	private const string IOS_PREFIX = "itms-apps://itunes.apple.com/us/app/id";
	private const string IOS_ID = "1207239796";

	public GameObject prefab;
	public ChronometerItemsController chronoController;
	public _ManagerRateUs dataManager = new _ManagerRateUs();
	public int MAX_TIMES_TO_SHOW = 10;

	#region PLAYE_PREFS KEY
	private string KEY_PLAYER_PREFS {
		get { 
			return Application.bundleIdentifier + "_ManagerRateUs"; 
		}
	}
	#endregion

	void OnEnable() {
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
		CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;
		CarInfo.OnCarInfoUnlocked += OnCarInfoUnlocked;
	}
	void OnDisable() {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
		CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
		CarInfo.OnCarInfoUnlocked -= OnCarInfoUnlocked;
	}

	void Start() {
		this.dataManager.isRate = true;
		this.Load();
	}

	public void RemindMeLater() {
		if (this.dataManager.firstUpgrade && this.dataManager.secondCardPurchased) {
			this.dataManager.timesShowed += 1;
			// With MAX_TIMES_TO_SHOW at 10, the tenth refusal still restarts the timer; the
			// eleventh makes timesShowed 11, which also fails the check in LoadRatePopUp.
			if (this.dataManager.timesShowed <= MAX_TIMES_TO_SHOW) {
				this.chronoController.Reload();
			}
		}
		this.Save();
	}

	void OnCarProgressLevelUp (CarInfo carInfo) {
		// Fires only while unrated, for a car above level 1, and only once, since firstUpgrade
		// stays set after saving.
		if (!this.dataManager.firstUpgrade && carInfo.carProgress.level > 1 && !dataManager.isRate) {
			this.dataManager.firstUpgrade = true;
			LaunchRateUsPanel();
			Save ();
		}
	}

	void OnCarInfoUnlocked () {
		if (!dataManager.secondCardPurchased && !dataManager.isRate) {
			dataManager.secondCardPurchased = true;
			LaunchRateUsPanel();
			Save ();
		}
	}

	public void LoadRatePopUp() {
		if (dataManager.firstUpgrade && dataManager.secondCardPurchased && chronoController.data.isAvailable 
		    &&  dataManager.timesShowed <= MAX_TIMES_TO_SHOW && !dataManager.isRate) {
			LaunchRateUsPanel();
		}
	}

	public void Rate() {
		Debug.Log("ManagerRateUs.Rate:::::::" + prefab.gameObject.name);
		dataManager.isRate = true;
		Save();
	}

	void LaunchRateUsPanel () {
		if (Singleton<RemoteConfiguration>.instance.rateUsEnable) {
			StartCoroutine(LaunchRateUsPanelCoroutine());
		}
	}

	IEnumerator LaunchRateUsPanelCoroutine() {
		// The panel appears 1.5 seconds later and is skipped if no UI root exists by then.
		yield return new WaitForSeconds(1.5f);
		if (UIRootController.currentUIRoot != null) {
			NGUITools.AddChild(UIRootController.currentUIRoot, this.prefab);
		}
	}

	public void AddTime(double timeAmount) {
		this.chronoController.AddTime(timeAmount);
	}

	void Save() {
		Singleton<ManagerPlayerPrefs>.instance.SetString(this.KEY_PLAYER_PREFS, JsonUtility.ToJson(dataManager));
	}


	void OnStopSave(bool mustStopToSave) {
		this.chronoController.StopSave(mustStopToSave);
	}

	void Load() {
		// A new chronometer replaces the old one on every load, stored under the rate-us key plus
		// _CHRONO.
		this.chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS+"_CHRONO", 10800, 0.0f);
		this.chronoController.Load(true);

		string json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
		// An empty string or "{}" means no saved state; malformed JSON is logged and also reset to
		// defaults.
		if (json != string.Empty && json != "{}") {
			try {
				JsonUtility.FromJsonOverwrite(json, dataManager);
			} catch(System.ArgumentException e) {
				Logger.LogWarning ("ManagerRateUs", "Elemento mal parseado en Load: " + e.Message);
				this.dataManager = new _ManagerRateUs();
			}
		}  else {
			this.dataManager = new _ManagerRateUs();
		}
	}
}
