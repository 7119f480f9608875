/*
 * Keeps the local player prefs in step with a cloud save tied to a Google Play account. Downloads
 * arrive through OnCloudReadData, which parses the JSON into cloudDataPrefs and passes it to the
 * platform's ReadDataDaily; while cloudDataPrefs is non-null, both saving and loading are refused.
 * Conflict windows are NGUI prefabs added under the first UIRoot's camera. The Overrite methods
 * run coroutines that rewrite PlayerPrefs in paced steps and then call ClearCloudAfterResolve. The
 * flags canReadData, isReadFirstTimeSucessfully and disableCloudByConflictUser decide which
 * operations may run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class CloudPrefsController : MonoBehaviour
{
	public string TAG = "ManagerPlayerPrefs";

	/// <summary>
	/// Cloud save that has been downloaded but not yet resolved; null means nothing is pending.
	/// </summary>
	public PlayerPrefStore cloudDataPrefs;

	/// <summary>
	/// Allows one more cloud load; ReadDataDaily and the resolve coroutines clear it.
	/// </summary>
	public bool canReadData;

	/// <summary>
	/// Set once the first cloud read is settled (empty, discarded or resolved); saving waits for
	/// it.
	/// </summary>
	public bool isReadFirstTimeSucessfully;

	/// <summary>
	/// While true, cloud saves and loads are refused and no account-conflict window opens.
	/// </summary>
	public bool disableCloudByConflictUser;

	public GameObject wdCloudConflict;

	public GameObject wdOverriteData;

	public GameObject wdLoginCanceled;

	public GameObject wdCloudConflictBetweenAccounts;

	private static AndroidJavaClass noodlePermissionGranterClass;

	private static AndroidJavaObject activity;

	private bool flagReset;

	protected CloudPrefsController()
	{
	}

	public ManagerPlayerPrefsData prefsData
	{
		get
		{
			return Singleton<ManagerPlayerPrefs>.instance.prefsData;
		}
	}

	/// <summary>
	/// Every condition must hold; requiring a null cloudDataPrefs means nothing is written while a
	/// downloaded cloud save awaits resolution.
	/// </summary>
	private bool canSaveCloudData
	{
		get
		{
			return Singleton<ManagerTime>.instance && Singleton<ManagerTime>.instance.isInternetAvailable && this.isLocalAndGoogleSameAccount && !this.disableCloudByConflictUser && this.cloudDataPrefs == null && this.isReadFirstTimeSucessfully;
		}
	}

	/// <summary>
	/// Unlike saving, loading has no internet check here, but it is refused in challenge mode and
	/// once canReadData is cleared.
	/// </summary>
	private bool canLoadCloudData
	{
		get
		{
			return this.canReadData && this.isLocalAndGoogleSameAccount && !this.disableCloudByConflictUser && this.cloudDataPrefs == null && !this.isInChallengeMode;
		}
	}

	/// <summary>
	/// True only when the social manager exists, both the local profile and Google are signed in,
	/// and the stored Google Play id equals the current player's id.
	/// </summary>
	public bool isLocalAndGoogleSameAccount
	{
		get
		{
			return Singleton<ManagerSocial>.instance != null && this.isLocalUserLoged && Singleton<ManagerSocial>.instance.IsPlayerLoged() && this.prefsData.idGooglePlay == Singleton<ManagerSocial>.instance.PlayerId();
		}
	}

	public bool isLocalUserLoged
	{
		get
		{
			return Singleton<ManagerPlayerPrefs>.instance.isLocalUserLoged;
		}
	}

	public bool isInChallengeMode
	{
		get
		{
			return Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode;
		}
	}

	/// <summary>
	/// Camera object of the first registered UIRoot, used as the parent for conflict windows; null
	/// when no UIRoot exists.
	/// </summary>
	public GameObject currentUIRoot
	{
		get
		{
			return (UIRoot.list.Count <= 0) ? null : UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
		}
	}

	/// <summary>
	/// Paired with OnDisable so that a disabled controller receives no cloud-data or UI-root
	/// callbacks.
	/// </summary>
	private void OnEnable()
	{
		CloudManager.OnCloudReadData += this.OnCloudReadData;
		UIRootController.OnUIRootEnable += this.CheckConflict;
	}

	private void OnDisable()
	{
		CloudManager.OnCloudReadData -= this.OnCloudReadData;
		UIRootController.OnUIRootEnable -= this.CheckConflict;
	}

	/// <summary>
	/// Full reset for a new session; unlike ClearCloudPrefs, it also re-enables cloud after an
	/// account-conflict choice.
	/// </summary>
	public void Init(GameObject wdCloudConflict, GameObject wdOverriteData, GameObject wdLoginCanceled, GameObject wdCloudConflictBetweenAccounts)
	{
		this.canReadData = true;
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = false;
		this.disableCloudByConflictUser = false;
		this.wdCloudConflict = wdCloudConflict;
		this.wdOverriteData = wdOverriteData;
		this.wdLoginCanceled = wdLoginCanceled;
		this.wdCloudConflictBetweenAccounts = wdCloudConflictBetweenAccounts;
	}

	public void ClearCloudPrefs()
	{
		this.canReadData = true;
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = false;
	}

	/// <summary>
	/// With nothing in the cloud there is nothing to conflict with, so the first read counts as
	/// done and saving may start.
	/// </summary>
	public void CloudIsEmpty()
	{
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = true;
		this.LaunchEventCloudInitialized();
	}

	/// <summary>
	/// Leaves canReadData untouched; the resolve coroutines set it themselves afterwards.
	/// </summary>
	public void ClearCloudAfterResolve()
	{
		this.cloudDataPrefs = null;
		this.disableCloudByConflictUser = false;
		this.isReadFirstTimeSucessfully = true;
	}

	public abstract void ReadDataDaily();

	/// <summary>
	/// Logs the first failing condition in a fixed order and returns the same gate that the
	/// property computes; the logged reasons are diagnostic only. The different-account case also
	/// opens the account-conflict window as a side effect.
	/// </summary>
	public bool CanSaveCloud()
	{
		if (!this.canSaveCloudData)
		{
			if (Singleton<ManagerTime>.instance == null || !Singleton<ManagerTime>.instance.isInternetAvailable)
			{
				Logger.Log(this.TAG, "Could not Writting cloud because internet is not started");
			}
			else if (!Singleton<ManagerSocial>.instance.IsPlayerLoged())
			{
				Logger.Log(this.TAG, "Could not Writting cloud because player not logged");
			}
			else if (this.prefsData.idGooglePlay == string.Empty || this.prefsData.idGooglePlay.Length == 0)
			{
				Logger.Log(this.TAG, "Could not Writting cloud because idGooglePlay not started: " + this.prefsData.idGooglePlay);
			}
			else if (this.isLocalUserLoged && !this.isLocalAndGoogleSameAccount)
			{
				Logger.Log(this.TAG, "Could not Writting cloud because usser is differente like local data or user is not logged -> local: " + this.prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
				if (!this.disableCloudByConflictUser)
				{
					this.ShowConflictDifferentUser(null);
				}
			}
			else if (this.cloudDataPrefs != null)
			{
				Logger.Log(this.TAG, string.Concat(new object[]
				{
					"Could not Writting cloud because there are conflict with downloaded cloud data -> local: ",
					this.prefsData.idGooglePlay,
					" - ",
					this.prefsData.deviceName,
					"-",
					this.prefsData.playerGlobalPlayTime,
					", cloud: ",
					this.cloudDataPrefs.idGooglePlay,
					" - ",
					this.cloudDataPrefs.deviceName,
					"-",
					this.cloudDataPrefs.playerGlobalPlayTime
				}));
			}
			else if (!this.isReadFirstTimeSucessfully)
			{
				Logger.Log(this.TAG, "Could not Writting cloud because not loaded first time from cloud ");
			}
			else if (this.disableCloudByConflictUser)
			{
				Logger.Log(this.TAG, "Could not Writting cloud because user choose disable cloud to conflict user account");
			}
			else
			{
				Logger.Log(this.TAG, "Could not Writting don't know the reason ");
			}
		}
		return this.canSaveCloudData;
	}

	/// <summary>
	/// Same pattern as CanSaveCloud, applied to loading; the branch order decides which reason is
	/// logged, not the result.
	/// </summary>
	public bool CanGetCloud()
	{
		if (!this.canLoadCloudData)
		{
			if (!Singleton<ManagerSocial>.instance.IsPlayerLoged())
			{
				Logger.Log(this.TAG, "Could not get cloud because player not logged");
			}
			else if (this.prefsData.idGooglePlay == string.Empty || this.prefsData.idGooglePlay.Length == 0)
			{
				Logger.Log(this.TAG, "Could not get cloud because idGooglePlay not started: " + this.prefsData.idGooglePlay);
			}
			else if (this.isLocalUserLoged && !this.isLocalAndGoogleSameAccount)
			{
				Logger.Log(this.TAG, "Could not get cloud because usser is differente like local data or user is not logged -> local: " + this.prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
				if (!this.disableCloudByConflictUser)
				{
					this.ShowConflictDifferentUser(null);
				}
			}
			else if (this.cloudDataPrefs != null)
			{
				Logger.Log(this.TAG, string.Concat(new object[]
				{
					"Could not get cloud because there are conflict with downloaded cloud data -> local: ",
					this.prefsData.idGooglePlay,
					" - ",
					this.prefsData.deviceName,
					"-",
					this.prefsData.playerGlobalPlayTime,
					", cloud: ",
					this.cloudDataPrefs.idGooglePlay,
					" - ",
					this.cloudDataPrefs.deviceName,
					"-",
					this.cloudDataPrefs.playerGlobalPlayTime
				}));
			}
			else if (this.disableCloudByConflictUser)
			{
				Logger.Log(this.TAG, "Could not get cloud because user choose disable cloud to conflict user account");
			}
			else if (this.isInChallengeMode)
			{
				Logger.Log(this.TAG, "Could not get cloud because we are in challenge mode");
			}
			else if (!this.canReadData)
			{
				Logger.Log(this.TAG, "Could not get cloud because flag 'canReadData' is false");
			}
			else
			{
				Logger.Log(this.TAG, "Could not get don't know the reason ");
			}
		}
		return this.canLoadCloudData;
	}

	/// <summary>
	/// Without a UI root, the cloud is reported as initialized so startup continues; cloudDataPrefs
	/// stays set and keeps saves blocked.
	/// </summary>
	public void LaunchConflictBetweentUser()
	{
		Logger.Log(this.TAG, "Conflict between users on ReadDataDaily -> local: " + this.prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
		if (this.currentUIRoot != null)
		{
			if (!this.disableCloudByConflictUser)
			{
				this.ShowConflictDifferentUser(this.cloudDataPrefs);
			}
		}
		else
		{
			this.LaunchEventCloudInitialized();
		}
	}

	/// <summary>
	/// With a UI root the platform window opens; without one, startup continues, and CheckConflict
	/// can show the window later because cloudDataPrefs is still set.
	/// </summary>
	public void LaunchConflictBetweentData()
	{
		Logger.Log(this.TAG, string.Concat(new object[]
		{
			"Conflict with between data [id:",
			this.prefsData.lastIdSaved,
			", timePlayed: ",
			this.prefsData.playerGlobalPlayTime,
			"] cloud [id:",
			this.cloudDataPrefs.id,
			", timePlayed: ",
			this.cloudDataPrefs.playerGlobalPlayTime,
			"] "
		}));
		if (this.currentUIRoot != null)
		{
			this.ShowConflictData();
		}
		else
		{
			this.LaunchEventCloudInitialized();
		}
	}

	/// <summary>
	/// Accepts the local data as current: the cloud copy is dropped and the first read is marked
	/// done, which reopens saving.
	/// </summary>
	public void DiscardCloudData()
	{
		Logger.Log(this.TAG, "Discard cloud because is a the same device local or timePlayed is mayor than local");
		this.LaunchEventCloudInitialized();
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = true;
	}

	/// <summary>
	/// Keeps cloudDataPrefs as it is; only the first-read flag and the initialized event change.
	/// </summary>
	public void DiscardUnknowReason()
	{
		Logger.Log(this.TAG, "Discard we don't know de reason");
		this.isReadFirstTimeSucessfully = true;
		this.LaunchEventCloudInitialized();
	}

	private void LaunchEventCloudInitialized()
	{
		Singleton<ManagerPlayerPrefs>.instance.LaunchEventCloudInitialized();
	}

	private void LaunchEventStopSave(bool mustStopSave)
	{
		Singleton<ManagerPlayerPrefs>.instance.LaunchEventStopSave(mustStopSave);
	}

	public abstract void ShowConflictData();

	/// <summary>
	/// A null dataPrefs means no other account's cloud data is offered; callers that only detect an
	/// id mismatch pass null. A missing ManagerTime does not block the window; only a reported lack
	/// of internet does.
	/// </summary>
	public void ShowConflictDifferentUser(PlayerPrefStore dataPrefs = null)
	{
		if (this.disableCloudByConflictUser)
		{
			return;
		}
		if (Singleton<ManagerTime>.instance != null && !Singleton<ManagerTime>.instance.isInternetAvailable)
		{
			Logger.Log(this.TAG, "Could not ShowConflictDifferentUser because internet not available: " + this.prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
			return;
		}
		if (this.currentUIRoot != null)
		{
			NGUITools.AddChild(this.currentUIRoot, this.wdCloudConflictBetweenAccounts).GetComponentInChildren<GUIWdCloudConflictBetweenUser>().Init(dataPrefs);
		}
	}

	public void ShowOverriteDatas(PlayerPrefStore dataPrefs, bool isCloud)
	{
		if (this.currentUIRoot != null)
		{
			NGUITools.AddChild(this.currentUIRoot, this.wdOverriteData).GetComponentInChildren<GUIWdOverrideCloudData>().Init(dataPrefs, isCloud);
		}
	}

	public void ShowLoginCanceled()
	{
		NGUITools.AddChild(this.currentUIRoot, this.wdLoginCanceled);
	}

	/// <summary>
	/// Builds a snapshot of local progress for upload. lastTimeSaved is DateTime.Now packed by
	/// ToBinary, hardCurrency is 0 when no billing manager exists, and objects holds one name/value
	/// pair per tracked key, in the order of prefsData.keys.
	/// </summary>
	public PlayerPrefStore GetPreferences()
	{
		PlayerPrefStore playerPrefStore = new PlayerPrefStore();
		playerPrefStore.lastTimeSaved = System.DateTime.Now.ToBinary();
		playerPrefStore.playerGlobalPlayTime = this.prefsData.playerGlobalPlayTime;
		playerPrefStore.id = this.prefsData.id;
		playerPrefStore.deviceName = this.prefsData.deviceName;
		playerPrefStore.idGooglePlay = this.prefsData.idGooglePlay;
		playerPrefStore.hardCurrency = ((!(Singleton<ManagerBilling>.instance == null)) ? Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY) : 0);
		playerPrefStore.objects = new PlayerPrefStoreItem[this.prefsData.keys.Count];
		int index = 0;
		foreach (string key in this.prefsData.keys)
		{
			playerPrefStore.objects[index] = new PlayerPrefStoreItem(key, Singleton<ManagerPlayerPrefs>.instance.GetKeyToSavePreferences(key));
			index++;
		}
		return playerPrefStore;
	}

	/// <summary>
	/// Writes only after CanSaveCloud passes. Play time is stored in seconds, so 3725 becomes
	/// 01:02:05 for the cloud metadata.
	/// </summary>
	public void SaveCloud()
	{
		if (!this.CanSaveCloud())
		{
			return;
		}
		string data = JsonUtility.ToJson(this.GetPreferences());
		TimeSpan time = TimeSpan.FromSeconds(this.prefsData.playerGlobalPlayTime);
		Logger.Log(this.TAG, string.Concat(new object[]
		{
			"Writting cloud login id: ",
			Singleton<ManagerSocial>.instance.PlayerId(),
			", we have ManagerPlayerPrefs: ",
			this.prefsData.idGooglePlay,
			" en totalPlaytime: ",
			time
		}));
		Logger.Log(this.TAG, "Writting cloud: " + data);
		Singleton<CloudManager>.instance.WriteData(data, time);
		this.cloudDataPrefs = null;
		// Records this install's id as the last one written, which ReadDataDaily later compares
		// with the cloud id to detect data saved from elsewhere.
		this.prefsData.lastIdSaved = this.prefsData.id;
		Singleton<ManagerPlayerPrefs>.instance.Save();
	}

	public void GetCloud()
	{
		if (!this.CanGetCloud())
		{
			return;
		}
		Logger.Log("Getting cloud login id: " + Singleton<ManagerSocial>.instance.PlayerId() + ", we have ManagerPlayerPrefs: " + this.prefsData.idGooglePlay);
		Singleton<CloudManager>.instance.LoadGame();
	}

	/// <summary>
	/// Rechecked on arrival: if a cloud save is already pending or loading was disabled in the
	/// meantime, the data is dropped. A null or empty payload is treated as an empty cloud.
	/// </summary>
	private void OnCloudReadData(string data)
	{
		if (!this.CanGetCloud())
		{
			return;
		}
		Logger.Log(this.TAG, "OnCloudReadData: " + data);
		this.cloudDataPrefs = null;
		if (data != null && data.Length > 0)
		{
			this.cloudDataPrefs = new PlayerPrefStore();
			// FromJsonOverwrite fills the new object in place; fields missing from the JSON keep
			// their defaults.
			JsonUtility.FromJsonOverwrite(data, this.cloudDataPrefs);
			if (this.cloudDataPrefs != null)
			{
				this.ReadDataDaily();
			}
			else
			{
				Logger.Log(this.TAG, "Empty datas al parsear");
				this.CloudIsEmpty();
			}
		}
		else
		{
			Logger.Log(this.TAG, "Empty datas");
			this.CloudIsEmpty();
		}
	}

	public void OverriteCloudWithLocal()
	{
		base.StartCoroutine(this.OverriteCloudWithLocalCoroutine());
	}

	/// <summary>
	/// canReadData is cleared and the conflict state is reset before SaveCloud, because SaveCloud
	/// refuses to write while cloudDataPrefs is set or the first read is unfinished.
	/// </summary>
	private IEnumerator OverriteCloudWithLocalCoroutine()
	{
		Logger.Log(this.TAG, "Overriting cloud datas with local");
		this.canReadData = false;
		this.ClearCloudAfterResolve();
		this.SaveCloud();
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.Save();
	}

	public void OverritePlayerPrefs(PlayerPrefStore store)
	{
		base.StartCoroutine(this.OverritePlayerPrefsCoroutine(store));
	}

	/// <summary>
	/// Replaces the local prefs with the cloud copy. Saving is signalled to stop before DeleteAll
	/// and to resume only after the new keys and metadata are flushed, with 0.2 s pauses between
	/// steps.
	/// </summary>
	private IEnumerator OverritePlayerPrefsCoroutine(PlayerPrefStore store)
	{
		this.LaunchEventStopSave(true);
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Overriting loca datas with cloud");
		// Every existing key is removed first, so keys absent from the cloud copy do not survive.
		PlayerPrefs.DeleteAll();
		yield return new WaitForSeconds(0.2f);
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Remove all playerprefs keys");
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Adding new keys to playerprefs");
		foreach (PlayerPrefStoreItem item in store.objects)
		{
			Singleton<ManagerPlayerPrefs>.instance.SaveKeyToSavePreferences(item.name, item.value);
		}
		Logger.Log(this.TAG, "[CONFLICT CLOUD] Added new keys to playerprefs");
		yield return new WaitForSeconds(0.2f);
		AutoLoad.LaunchAutoLoad();
		yield return new WaitForSeconds(0.2f);
		this.prefsData.lastTimeSaved = store.lastTimeSaved;
		this.prefsData.playerGlobalPlayTime = store.playerGlobalPlayTime;
		// Adopting the cloud id as lastIdSaved makes a later comparison with the same cloud save
		// match.
		this.prefsData.lastIdSaved = store.id;
		Singleton<ManagerPlayerPrefs>.instance.SaveOnReset();
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.Save();
		this.canReadData = false;
		this.ClearCloudAfterResolve();
		Logger.Log(this.TAG, "[CONFLICT CLOUD] RESET");
		this.LaunchEventStopSave(false);
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.RESET, true);
	}

	public void OverriteDifferentsAccounts(PlayerPrefStore store)
	{
		base.StartCoroutine(this.OverriteDifferentsAccountsCoroutine(store));
	}

	/// <summary>
	/// Switches the local data to another account. With a store, that account's saved keys and
	/// metadata are adopted; with null, the prefs start from Reset under the current Google player
	/// id.
	/// </summary>
	private IEnumerator OverriteDifferentsAccountsCoroutine(PlayerPrefStore store)
	{
		this.LaunchEventStopSave(true);
		Logger.Log(this.TAG, "[CONFLICT USER] Changing accounts on conflict");
		PlayerPrefs.DeleteAll();
		yield return new WaitForSeconds(0.2f);
		Logger.Log(this.TAG, "[CONFLICT USER] Remove all playerprefs keys");
		this.prefsData.Reset();
		if (store != null)
		{
			Logger.Log(this.TAG, "[CONFLICT USER] Adding new keys to playerprefs");
			foreach (PlayerPrefStoreItem item in store.objects)
			{
				Singleton<ManagerPlayerPrefs>.instance.SaveKeyToSavePreferences(item.name, item.value);
			}
			Logger.Log(this.TAG, "[CONFLICT USER] Added new keys to playerprefs");
		}
		else
		{
			Logger.Log(this.TAG, "[CONFLICT USER] No add new keys to playerprefs because store is null. User unlogin or change account");
		}
		yield return new WaitForSeconds(0.2f);
		if (store != null)
		{
			Logger.Log(this.TAG, string.Concat("[CONFLICT USER] Changing user ", this.prefsData.idGooglePlay, " to ", store.idGooglePlay));
			this.prefsData.idGooglePlay = store.idGooglePlay;
			this.prefsData.lastTimeSaved = store.lastTimeSaved;
			this.prefsData.playerGlobalPlayTime = store.playerGlobalPlayTime;
			this.prefsData.lastIdSaved = store.id;
		}
		else
		{
			Logger.Log(this.TAG, string.Concat("[CONFLICT USER] Changing user ", this.prefsData.idGooglePlay, " to ", Singleton<ManagerSocial>.instance.PlayerId()));
			this.prefsData.idGooglePlay = Singleton<ManagerSocial>.instance.PlayerId();
		}
		yield return new WaitForSeconds(0.2f);
		Singleton<ManagerPlayerPrefs>.instance.SaveOnReset();
		yield return new WaitForSeconds(0.2f);
		PlayerPrefs.Save();
		this.ClearCloudAfterResolve();
		// Set after ClearCloudAfterResolve, which would otherwise leave isReadFirstTimeSucessfully
		// true. With a null store, a fresh cloud load is still wanted for the new account; with a
		// store, the cloud data is already in place.
		this.canReadData = store == null;
		this.isReadFirstTimeSucessfully = store != null;
		Logger.Log(this.TAG, "[CONFLICT USER] RESET");
		this.LaunchEventStopSave(false);
		Logger.Log(this.TAG, "[CONFLICT USER]  Reseting game app");
		// Cleared so the ResetGame call below passes its guard.
		this.flagReset = false;
		this.ResetGame();
	}

	/// <summary>
	/// Runs once per flagReset cycle; the guard returns early when the flag is already set.
	/// </summary>
	private void ResetGame()
	{
		if (this.flagReset)
		{
			return;
		}
		this.flagReset = true;
	}

	/// <summary>
	/// Runs whenever a UI root is enabled, so conflicts found while no UI was available get their
	/// window. An account mismatch takes priority over pending cloud data.
	/// </summary>
	public void CheckConflict()
	{
		// Challenge mode is cleared outside the game scene, which lets cloud loading resume.
		if (Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.GAME)
		{
			Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode = false;
		}
		if (this.isLocalUserLoged && Singleton<ManagerSocial>.instance.IsPlayerLoged() && !this.isLocalAndGoogleSameAccount)
		{
			Logger.Log(this.TAG, "CheckConflict between users -> local: " + this.prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
			if (!this.disableCloudByConflictUser)
			{
				this.ShowConflictDifferentUser(null);
			}
		}
		else if (this.cloudDataPrefs != null && this.cloudDataPrefs.idGooglePlay.Length > 0)
		{
			Logger.Log(this.TAG, string.Concat(new object[]
			{
				"CheckConflict between datas -> local [device:",
				this.prefsData.lastIdSaved,
				", timePlayed: ",
				this.prefsData.playerGlobalPlayTime,
				"] cloud [id:",
				this.cloudDataPrefs.id,
				", timePlayed: ",
				this.cloudDataPrefs.playerGlobalPlayTime,
				"] "
			}));
			this.ShowConflictData();
		}
	}

	public void FakeNewDatas()
	{
		base.StartCoroutine(this.FakeNewDatasCoroutine());
	}

	/// <summary>
	/// After 2.3 s, feeds a bundled test JSON file into CloudManager.CloudReadData as if it were
	/// downloaded cloud data.
	/// </summary>
	private IEnumerator FakeNewDatasCoroutine()
	{
		yield return new WaitForSeconds(2.3f);
		Singleton<CloudManager>.instance.CloudReadData(UtilFormat.LoadFileLikeString("./Assets/Resources/TestingCloudJSON.json"));
	}

	public void FakeUserAccount()
	{
		base.StartCoroutine(this.FakeUserAccountCoroutine());
	}

	/// <summary>
	/// Same as FakeNewDatasCoroutine, but with a second test file.
	/// </summary>
	private IEnumerator FakeUserAccountCoroutine()
	{
		yield return new WaitForSeconds(2.3f);
		Singleton<CloudManager>.instance.CloudReadData(UtilFormat.LoadFileLikeString("./Assets/Resources/TestingCloudJSON_UserAccount.json"));
	}
}
