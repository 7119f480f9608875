/*
 * Keeps the blueprint entries from the economy data and decides which of them are active. Load
 * rebuilds the list, runs a random selection only while its PlayerPrefs flag is unset, and
 * refreshes the cached active lists. ReloadBlueprint resets every entry, selects a configured
 * number at random without repeats, reloads each entry and fires OnReloadBluePrints.
 * PickedBluePrint marks an entry collected, saves it, notifies listeners and reports analytics.
 * GetBluePrintsActive hands out active entries in turn for debug spawning.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class ManagerBluePrint : Singleton<ManagerBluePrint>
{

	public delegate void BluePrintInfoPickedCallBack (BluePrintInfo blueprintInfo);
	public delegate void ReloadBluePrintsCallBack ();
	
	public static ReloadBluePrintsCallBack OnReloadBluePrints;
	
	static BluePrintInfoPickedCallBack _OnBluePrintInfoPicked;
	/// <summary>
	/// Outside code can only add or remove handlers; only this class invokes the backing delegate.
	/// </summary>
	public static event BluePrintInfoPickedCallBack OnBluePrintInfoPicked {
		add { _OnBluePrintInfoPicked += value; }
		remove { _OnBluePrintInfoPicked -= value; }
	}

	#region PlayerPrefs Data

	string KEY_PLAYER_PREFS {
		get {  return Application.bundleIdentifier + "_" + "ManagerBluePrint"; }
	}
	#endregion

	void OnEnable () 
	{
		AutoLoad.OnAutoLoadSignal += Load;
	}
	
	void OnDisable () 
	{
		AutoLoad.OnAutoLoadSignal -= Load;
	}
	
	void Start ()
	{
		Load ();
	}
	
	void Load ()
	{
		bluePrintsAvailables = new List<BluePrintInfo> ();
		bluePrintsAvailables.AddRange (Singleton<EconomyManager>.instance.blueprintDAO.GetBluePrints());

		if (!Singleton<ManagerPlayerPrefs>.instance.GetBool (KEY_PLAYER_PREFS))
		{
			ReloadBlueprint ();
			Singleton<ManagerPlayerPrefs>.instance.SetBool (KEY_PLAYER_PREFS, true);
		}

		AuxLaodActiveBluePrints ();
	}
	
	public bool isDebug;
	
	int currentActive;
	
	[SerializeField] List<BluePrintInfo> TEMPBluePrintsActives = new List<BluePrintInfo>();
	public List<BluePrintInfo> bluePrintsAvailables = new List<BluePrintInfo>();
	public List<int> bpActivesID = new List<int>();
	
	public BluePrintInfo GetBlueprintBySpawnerId (int id)
	{
		// Returns the first entry with this id, or null when none has it.
		return Array.Find (bluePrintsAvailables.ToArray(), x => x.id == id);
	}
	
	public void PickedBluePrint (BluePrintInfo info)
	{
		info.collected = true;
		info.Save ();

		// The list's entry with this id is reloaded from storage, which matters when info is a
		// separate instance.
		GetBlueprintBySpawnerId (info.id).Load ();

		if (_OnBluePrintInfoPicked != null)
			_OnBluePrintInfoPicked (info);

		AuxLaodActiveBluePrints ();

		CarInfo carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;

		Singleton<ManagerAnalitycs>.instance.BluePrintPicked (info.id, carInfo.ID, carInfo.carProgress.level, info.currencyType.ToString ());
	}
	
	public void ReloadBlueprint ()
	{

		int maxBlueprintAvailableItems = Singleton<EconomyManager>.instance.blueprintDAO.GetMaxItemsAvailable ();
		
		List<BluePrintInfo> candidates = new List<BluePrintInfo> ();
		
		candidates.AddRange (bluePrintsAvailables);
		
		// Every entry is reset before any is selected, so the previous selection does not carry
		// over.
		for (int i = 0, max = bluePrintsAvailables.Count; i < max; i++)
			bluePrintsAvailables [i].Reset ();
				
		// Each pick removes its candidate, so no entry is chosen twice; with five candidates and a
		// maximum of two, two distinct entries are selected.
		for (int n = 0; n < maxBlueprintAvailableItems; n++) {
			int index = AxesRandom.Range (0, candidates.Count);
			candidates [index].Select ();
			candidates.RemoveAt (index);
		}		
		
		for (int i = 0, max = bluePrintsAvailables.Count; i < max; i++)
			bluePrintsAvailables [i].Load ();

		if (OnReloadBluePrints != null)
			OnReloadBluePrints ();

		AuxLaodActiveBluePrints ();
	}

	void AuxLaodActiveBluePrints ()
	{
		TEMPBluePrintsActives.Clear ();
		bpActivesID.Clear ();
		
		for (int i = 0, max = bluePrintsAvailables.Count; i < max; i++) {
			if (bluePrintsAvailables [i].isActive)
			{
				TEMPBluePrintsActives.Add (bluePrintsAvailables[i]);
				bpActivesID.Add (bluePrintsAvailables[i].id);
			}
		}
	}
	
	
	public BluePrintInfo GetBluePrintsActive ()
	{		
		// currentActive is the index after the last entry returned, so it equals Count right after
		// the final entry; with active entries at indices 1 and 3, successive calls return 1, 3,
		// then 1 again.
		if (currentActive > bluePrintsAvailables.Count)
			currentActive = 0;
		
		for (int i = currentActive, max = bluePrintsAvailables.Count; i < max; i++)
			if (bluePrintsAvailables [i].isActive) {
				currentActive = i + 1;
				
				return bluePrintsAvailables [i];
			}
				
		// A pass that began at the start found no active entry: there is none.
		if (currentActive == 0)
			return null;

		currentActive = 0;

		// Recurses once from the start after a pass that began later.
		return GetBluePrintsActive ();
	}
}
