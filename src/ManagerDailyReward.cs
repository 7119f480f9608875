/*
 * Runs a daily reward cycle on two chronometers that advance through AddTime. When
 * chronoController fires, the next reward is activated, or the reward list is rebuilt once the
 * last one is active. When resetChronoController fires, the list is rebuilt. Each change is saved
 * as JSON in player prefs and announced through static events. On the main menu with internet
 * available, the panel opens shortly after loading; the first such load only records that the game
 * has been opened.
 */
using System;
using System.Collections;
using ChronometerItems;
using EconomyModel;
using UnityEngine;

public class ManagerDailyReward : Singleton<ManagerDailyReward>, ITimeable {
	public delegate void DailyRewardAvaliableCallBack ();

	public delegate void DailyRewardReloadCallBack ();

	/// <summary>
	/// Static backing delegates, so listeners can subscribe through the events below without
	/// holding this instance.
	/// </summary>
	private static DailyRewardAvaliableCallBack m_onDailyRewardAvaliable;

	private static DailyRewardReloadCallBack m_onDailyRewardReload;

	public ChronometerItemsController chronoController;
	public ChronometerItemsController resetChronoController;

	[Header ("PANEL REWARDS A INSTANCIAR")]
	public GameObject pnReward;

	private GameObject pnRewardDummy;

	public ManagerDailyRewardItems data = new ManagerDailyRewardItems ();

	/// <summary>
	/// Prefix for every saved key; the suffixes _REWARDS, _FIRST_TIME_INSTALLED and _RESET derive
	/// separate entries from it.
	/// </summary>
	private string KEY_PLAYER_PREFS {
		get {
			return Application.bundleIdentifier + "_ManagerDailyReward";
		}
	}

	public bool isDailyRewardAvailable {
		get {
			return chronoController.data.isAvailable;
		}
	}

	public bool rewardIsOpen = false;

	public static event DailyRewardAvaliableCallBack OnDailyRewardAvaliable {
		add {
			m_onDailyRewardAvaliable += value;
		}
		remove {
			m_onDailyRewardAvaliable -= value;
		}
	}

	public static event DailyRewardReloadCallBack OnDailyRewardReload {
		add {
			m_onDailyRewardReload += value;
		}
		remove {
			m_onDailyRewardReload -= value;
		}
	}

	void OnEnable () {
		AutoLoad.OnAutoLoadSignal += Load;
		ManagerPlayerPrefs.OnStopSave += OnStopSave;
		UIRootController.OnUIRootEnable += OnFinishedLoading;

		ManagerTime.OnInternetAvaliableCallBack += OnInternetAvaliableCallBack;
	}

	void OnDisable () {
		AutoLoad.OnAutoLoadSignal -= Load;
		ManagerPlayerPrefs.OnStopSave -= OnStopSave;
		UIRootController.OnUIRootEnable -= OnFinishedLoading;

		ManagerTime.OnInternetAvaliableCallBack -= OnInternetAvaliableCallBack;
	}

	void Start () {
		Debug.Log ("ManagerDailyReward.Start::::::::::::::" + gameObject.name);
		Load ();
		pnReward.transform.Find ("wdRewardReadyElements/wdBotElements/wdClaimElements/wdVideoReward").gameObject.SetActive (false);
	}

	private void Save () {
		Singleton<ManagerPlayerPrefs>.instance.SetString (KEY_PLAYER_PREFS + "_REWARDS", JsonUtility.ToJson (data));
		Singleton<ManagerPlayerPrefs>.instance.SetBool (KEY_PLAYER_PREFS + "_FIRST_TIME_INSTALLED", isFirsGameOpened);
	}

	private void OnStopSave (bool mustStopToSave) {
		chronoController.StopSave (mustStopToSave);
	}

	private void Load () {
		// Each call builds new controllers that replace the old ones. The call comes from Start
		// and from each AutoLoad signal.
		chronoController = new ChronometerItemsController (KEY_PLAYER_PREFS, EconomyManager.instance.dailyRewardDAO.GetTimeBetweenItems (), 0f);
		chronoController.Load (true);

		resetChronoController = new ChronometerItemsController (KEY_PLAYER_PREFS + "_RESET", EconomyManager.instance.dailyRewardDAO.GetTimeBetweenResetItems (), 0f);
		resetChronoController.Load (false);

		isFirsGameOpened = Singleton<ManagerPlayerPrefs>.instance.GetBool (KEY_PLAYER_PREFS + "_FIRST_TIME_INSTALLED", false);

		string jsonLoad = Singleton<ManagerPlayerPrefs>.instance.GetString (KEY_PLAYER_PREFS + "_REWARDS", string.Empty);

		// An empty string or an empty JSON object counts as no saved list, so LoadDefault builds a
		// fresh reward set.
		if (jsonLoad != string.Empty && jsonLoad != "{}") {
			try {
				JsonUtility.FromJsonOverwrite (jsonLoad, data);
			} catch (ArgumentException e) {
				Logger.LogWarning ("ManagerDailyReward", "Elemento mal parseado en Load: " + e.Message);
				LoadDefault ();
			}
		} else {
			LoadDefault ();
		}
	}

	public void AddTime (double timeAmount) {
		// Both chronometers are checked on every call; if both fire together, activation runs
		// first and the reload follows.
		if (chronoController.AddTime (timeAmount)) {
			ActiveNext ();
		}

		if (resetChronoController.AddTime (timeAmount)) {
			ReloadReward ();
		}
	}

	private void LoadDefault () {
		data = new ManagerDailyRewardItems ();
		ReloadReward ();
	}

	private void ReloadReward () {
		data.ReloadReward (EconomyManager.instance.dailyRewardDAO.GetRewards (data.isFirstTime));
		// A rebuilt list makes a reward claimable at once, without waiting for chronoController.
		chronoController.data.isAvailable = true;
		resetChronoController.Reload ();

		Save ();

		if (m_onDailyRewardReload != null) {
			m_onDailyRewardReload ();
		}
	}

	private void ActiveNext () {
		// With seven actives, a current value of 0 to 5 advances one step; at 6 the whole list is
		// rebuilt instead.
		if (data.current < data.actives.Length - 1) {
			data.ActiveNext ();
			Save ();

			if (m_onDailyRewardAvaliable != null) {
				m_onDailyRewardAvaliable ();
			}
		} else {
			ReloadReward ();
		}
	}

	public void Claim (bool isX2 = false) {
		Debug.Log ("ManagerDailyReward.Claim");
		// Claiming restarts both timers, so the reset countdown begins again from each claim.
		chronoController.Reload ();
		resetChronoController.Reload ();
		data.Claim (isX2);
		Save ();

		if (m_onDailyRewardAvaliable != null) {
			m_onDailyRewardAvaliable ();
		}
	}

	public void LaunchDailyReward () {
		Debug.Log ("ManagerDailyReward.LaunchDailyReward:::::::::::::::::" + pnReward.gameObject.name);

		// After CloseDailyReward destroys the copy, Unity's null check succeeds again, so the next
		// launch creates a new child under the current UI root.
		if (pnRewardDummy == null) {
			pnRewardDummy = NGUITools.AddChild (UIRootController.currentUIRoot, pnReward);
		} else {
			pnRewardDummy.gameObject.SetActive (true);
		}

		pnReward.transform.Find ("wdRewardReadyElements/wdBotElements/wdClaimElements/wdVideoReward").gameObject.SetActive (false);

		rewardIsOpen = true;
	}

	public void CloseDailyReward () {
		Destroy (pnRewardDummy);
		rewardIsOpen = false;
	}

	private bool isFirsGameOpened;
	private MainScene mainScene;

	void OnFinishedLoading () {
		mainScene = Singleton<ManagerScenes>.instance.GetCurrentMainScene ();

		// The flag is true only after an earlier main-menu load with internet was recorded. On
		// that first load the else branch sets it and saves, and no panel opens.
		if (isFirsGameOpened && Singleton<ManagerTime>.instance.isInternetAvailable) {

			if (mainScene == MainScene.MAIN_MENU) {
				if (checkCouldLaunch ()) {
					StartCoroutine (LaunchDailyRewardCoroutine ());
				}
			}

		} else if (Singleton<ManagerTime>.instance.isInternetAvailable && mainScene == MainScene.MAIN_MENU) {
			isFirsGameOpened = true;
			Save ();
		}
	}

	void OnInternetAvaliableCallBack () {
		OnFinishedLoading ();
	}

	public void LoadPanel () {
		OnFinishedLoading ();
	}

	IEnumerator LaunchDailyRewardCoroutine () {
		// Both conditions are checked again after the delay, because the scene or the reward state
		// may change while waiting.
		yield return new WaitForSeconds (0.25f);
		if (chronoController.data.isAvailable && mainScene == MainScene.MAIN_MENU) {
			LaunchDailyReward ();
		}
	}

	private bool checkCouldLaunch () {
		CarInfo carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;

		// Refuses to launch while a tutorial message is shown anywhere under the current UI root.
		if (UIRootController.currentUIRoot.GetComponentInChildren<GUIWdTutorialInfoMessage> () != null) {
			return false;
		}

		return true;
	}
}
