using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps all target entries grouped by cluster and tier, draws which are active, and gives rewards.
/// </summary>
public class ManagerBulleye : Singleton<ManagerBulleye>
{
	public delegate void CollectionableInfoPicked (BulleyeInfo bulleyeInfo);
	public delegate void ReloadCollectionablesCallBack ();
	
	public static ReloadCollectionablesCallBack OnReloadCollectionables;
	
	static CollectionableInfoPicked _OnCollectionableInfoPicked;
	public static event CollectionableInfoPicked OnCollectionableInfoPicked 
	{
		add { _OnCollectionableInfoPicked += value; }
		remove { _OnCollectionableInfoPicked -= value; }		
	}

	#region PlayerPrefs Data

	string KEY_PLAYER_PREFS {
		get {  return Application.bundleIdentifier + "_" + "ManagerCollectionable"; }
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

	void Start()
	{
		Load ();
	}

	/// <summary>
	/// Indexed by reward type minus one: 0 bronze, 1 silver, 2 gold.
	/// </summary>
	public BulleyeReward[] rewards = new BulleyeReward[3];

	void Load()
	{		
		rewards [0] = new BulleyeReward(Singleton<EconomyManager>.instance.bulleyesDAO.GetRewardByType (BulleyesRewardType.BRONZE));
		rewards [1] = new BulleyeReward(Singleton<EconomyManager>.instance.bulleyesDAO.GetRewardByType (BulleyesRewardType.SILVER));
		rewards [2] = new BulleyeReward(Singleton<EconomyManager>.instance.bulleyesDAO.GetRewardByType (BulleyesRewardType.GOLD));
		
		// Cargamos todos los bulleyes que tenemos disponibles
		// hasta el momento y por cada uno de ellos los guardamos
		// en la lista de bulleyes.
		bulleyesClusters = new List<BulleyeInfo> ();		 
		// Each entry loads its saved state, and each distinct cluster is recorded once for
		// refills.
		bulleyesClusters.AddRange (Singleton<EconomyManager>.instance.bulleyesDAO.GetBullEyes ());

		// Inicializamos los bulleyes
		for (int i = 0, max = bulleyesClusters.Count; i < max; i++) 
		{
			bulleyesClusters [i].Load ();
			
			// Clusters are added without clearing the list first, and duplicates are skipped, so
			// reloading does not double them.
			if (!zonesAvailables.Contains (bulleyesClusters [i].cluster))
				zonesAvailables.Add (bulleyesClusters [i].cluster);
		}

		// Primera carga de bulleyes
		if (!Singleton<ManagerPlayerPrefs>.instance.GetBool (KEY_PLAYER_PREFS))
		{
			ReloadBulleye ();
			Singleton<ManagerPlayerPrefs>.instance.SetBool (KEY_PLAYER_PREFS, true);
		}

		AuxLaodActiveBulleye ();
	}
	
	public bool isDebug;
	
	int currentActive;
			
	[SerializeField] List<BulleyeInfo> TEMPbulleyesActives = new List<BulleyeInfo>();
	[SerializeField] List<BulleyeInfo> TEMPbulleyesTier3 = new List<BulleyeInfo>();
	[SerializeField] List<BulleyeInfo> TEMPbulleyesTier2 = new List<BulleyeInfo>();
	[SerializeField] List<BulleyeInfo> TEMPbulleyesTier1 = new List<BulleyeInfo>();
	
	public List<BulleyeInfo> bulleyesClusters = new List<BulleyeInfo> ();
	public List<int> zonesAvailables = new List<int> ();
	
	public BulleyeInfo getCollectionableById (int id)
	{
		// Finds by id only, so the data gives every target an id of its own across clusters.
		return Array.Find (bulleyesClusters.ToArray (), x => x.id == id);
	}
	
	public BulleyeInfo[] getCollectionablesByCluster (int bulleyesZone)
	{
		return Array.FindAll (bulleyesClusters.ToArray (), x => x.cluster == bulleyesZone);
	}
	
	public void PickedBulleye (BulleyeInfo info)
	{
		info.collected = true;
		info.Save ();

		// For data updates
		Array.Find (bulleyesClusters.ToArray (), x => x.id == info.id && x.cluster == info.cluster).Load ();
		
		if (_OnCollectionableInfoPicked != null)
			_OnCollectionableInfoPicked (info);

		// Give the rewarded after collect
		GetRewardByType (info.type).GiveReward ();
		
		CarInfo carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;

		carInfo.Save (); // Save the trunk state
		
		// Debugging
		AuxLaodActiveBulleye ();

		Singleton<ManagerAnalitycs>.instance.BulleyePicked (info.id, carInfo.ID, carInfo.carProgress.level, info.type);
	}

	/// <returns>The reward by type.</returns>
	/// <param name="type">Type.</param>
	public BulleyeReward GetRewardByType (BulleyesRewardType type)
	{
		// An unset reward falls back to bronze so a pickup never indexes out of range.
		if (type == BulleyesRewardType.NONE)
		{
			Logger.LogError ("Recompensa mal configurada en diana. RewardType == NONE. Le daremos por defecto Bronce");
			return rewards [0];
		}
		else 
		{
			// E.g. GOLD (3) maps to index 2.
			return rewards [(int) type - 1];
		}
	}

	#region bulleye colors
	[SerializeField] Material[] badgesMaterials;
	public const float TRANSPARENCY_ON_FULL = 0.2f;

	/// <param name="transparency">Transparency Factor.</param>
	public void SetMaterialsTransparency (float transparency)
	{
		// Sets alpha on every badge material; reflection stays on only at full opacity.
		for (int i = 0; i < badgesMaterials.Length; i++) 
		{
			Color newItemColor = badgesMaterials[i].color;
			newItemColor.a = transparency;
			badgesMaterials[i].color = newItemColor;
			if(transparency >= 1)
			{
				badgesMaterials[i].SetFloat("_CubeIntensity", 0.4f);
			}
			else
			{
				badgesMaterials[i].SetFloat("_CubeIntensity", 0);
			}
		}
	}
	#endregion


	//======================================================
	// Debug
	//======================================================
	
	public void ReloadBulleye ()
	{	

		// Recargamos todos los clusters que nos vayan llegando
		for (int i = 0, max = zonesAvailables.Count; i < max; i++)
			Reload (zonesAvailables [i]);
		

		// Posible evento en un lugar oportuno
		if (OnReloadCollectionables != null)
			OnReloadCollectionables ();
		
		// Debugging
		AuxLaodActiveBulleye ();
	}
	
	/// <summary>
	/// Clears every target in one cluster, then draws new active ones for each tier.
	/// </summary>
	public void Reload (int bulleyesZone)
	{
		
		// Obtenemos los bulleyes del cluster seleccionado
		BulleyeInfo[] clusterBulleyes = getCollectionablesByCluster (bulleyesZone);
				
		// Por alguna extraña razon no hemos obtenido ningun bulleye
		if (clusterBulleyes == null || clusterBulleyes.Length == 0)
			return;
		
		// All targets in the cluster are cleared and saved first, so earlier draws do not carry
		// over.
		for (int i = 0, max = clusterBulleyes.Length; i < max; i++) {
			clusterBulleyes [i].isBulleyeActive = false;
			clusterBulleyes [i].collected = false;
			clusterBulleyes [i].Save ();
		}
		
		// Obtenemos los bulleyes por cluster agrupados por tier
		int[] bulleyeAvailablesByCluster = Singleton<EconomyManager>.instance.bulleyesDAO.GetNumberOfItemAvailableByCluster (bulleyesZone);
		
		// Disponibilidad de items por cluster agrupados por el tier. El primer
		// elemento de la matriz sera el primer tier, el siguiente el segundo y
		// por ultimo el tercero. Lo cual quiere decir que la matriz id 0 sera
		// el tier uno y la de id 1 sera el tier 2
		for (int iTier = 0, max = bulleyeAvailablesByCluster.Length; iTier < max; iTier++) 
		{
			// Slot 0 is tier 1, slot 1 tier 2, and so on; e.g. {2,1,0} activates two tier-1
			// targets and one tier-2.
			int maxItemsAvailable = bulleyeAvailablesByCluster [iTier];			
			
			List<BulleyeInfo> candidates = new List<BulleyeInfo> ();
			candidates.AddRange (Array.FindAll (clusterBulleyes, x => x.tier == iTier + 1));
			
			for (int i = 0; i < maxItemsAvailable; i++) {
				// Stops early when a tier has fewer targets than the configured count.
				if (candidates.Count <= 0)
					break;
				
				int index = AxesRandom.Range (0, candidates.Count);
				
				candidates [index].ReloadReward ();
				
				// Removed once drawn so no target is picked twice in one refill.
				candidates.RemoveAt (index);
			}
		}
	}
		
	void AuxLaodActiveBulleye ()
	{
		TEMPbulleyesActives.Clear ();
		TEMPbulleyesTier1.Clear ();
		TEMPbulleyesTier2.Clear ();
		TEMPbulleyesTier3.Clear ();
		
		for (int i = 0, max = bulleyesClusters.Count; i < max; i++) {
			if (bulleyesClusters [i].isBulleyeActive) {
				TEMPbulleyesActives.Add (bulleyesClusters [i]);
				
				if (bulleyesClusters [i].tier == 1)
					TEMPbulleyesTier1.Add (bulleyesClusters [i]);
				
				if (bulleyesClusters [i].tier == 2)
					TEMPbulleyesTier2.Add (bulleyesClusters [i]);
				
				if (bulleyesClusters [i].tier == 3)
					TEMPbulleyesTier3.Add (bulleyesClusters [i]);
			}
		}
	}
		
	public BulleyeInfo GetBulleyeActive ()
	{		
		if (currentActive > bulleyesClusters.Count)
			currentActive = 0;
		
		for (int i = currentActive, max = bulleyesClusters.Count; i < max; i++)
			if (bulleyesClusters [i].isBulleyeActive) {
				currentActive = i + 1;
				
				return bulleyesClusters [i];
			}
		
		// A pass that began at the start found no active target: there is none.
		if (currentActive == 0)
			return null;
		
		currentActive = 0;
		
		// Recurses once from the start after a pass that began later.
		return GetBulleyeActive ();
	}
}
