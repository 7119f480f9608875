/*
 * Holds one bulleye target's reward type, tier, cluster and collected and active flags. The
 * mutable part is stored as JSON in PlayerPrefs under a key built from id and cluster. The copy
 * constructor reads that saved state immediately. ReloadReward picks a new reward from the tier's
 * weights, marks the target active and uncollected, and saves it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BulleyeInfo
{
	/// <summary>
	/// Unique across clusters, as a spawner finds its target by id alone; id and cluster make the save key.
	/// </summary>
	public int id;

	public BulleyesRewardType type;		// Type of reward	
	
	public int tier;					// bulleye akltitude

	public int cluster;					// bullyes zone

	public bool collected;
	public bool isBulleyeActive;

	// Constructors
	private BulleyeInfo ()
	{
		
	}
	
	public BulleyeInfo(int id, int tier, int cluster)
	{
		this.id = id;
		this.tier = tier;
		this.cluster = cluster;
	}
	
	public BulleyeInfo (BulleyeInfo info)
	{
		id = info.id;
		cluster = info.cluster;
		tier = info.tier;
		type = BulleyesRewardType.NONE;
		
		Load ();
	}

	
	#region PlayerPrefs Data	
	string KEY_PLAYER_PREFS
	{
		get { return Application.bundleIdentifier + "_" + "BulleyeInfo__" + id + "." + cluster; }
	}	
	#endregion
	
	public void ReloadReward ()
	{		
		// Percentages by tier (1, 2, 3)
		int[] percentage = Singleton<EconomyManager>.instance.bulleyesDAO.GetPercentageByTier (tier);			
		
		// Randomicamente elegimos entre cada porcentaje
		int pos = AxesRandom.RandomByFrecuency (percentage);
				
		// The picked index is shifted up by one before the cast, so index 0 becomes enum value 1;
		// ManagerBulleye.GetRewardByType subtracts the one again to index its rewards array.
		type = (BulleyesRewardType)(pos + 1);		
		
		isBulleyeActive = true;
		collected = false;
		
		Save ();		
	}
		
	public void Load ()
	{		
		string json = Singleton<ManagerPlayerPrefs>.instance.GetString (KEY_PLAYER_PREFS);
					
		if (json != string.Empty && json != "{ }")
		{
			try
			{
				BulleyeInfo data = new BulleyeInfo();
				JsonUtility.FromJsonOverwrite(json, data);
				
				// Only type, collected and isBulleyeActive come from storage; id, tier and cluster
				// keep their constructed values.
				type = data.type;			
				collected = data.collected;
				isBulleyeActive = data.isBulleyeActive;
			}
			catch (System.ArgumentException e)
			{
				// A parse failure is logged and the flags fall back to defaults instead of
				// throwing.
				Logger.LogWarning ("BulleyeInfo", "Elemento mal parseado en Load: " + e.Message);
				LoadDefault ();
			}			
		}
		else {
			LoadDefault ();				
		}
	}
	
	void LoadDefault ()
	{
		type = BulleyesRewardType.NONE;
		
		collected = false;
		isBulleyeActive = false;
	}
	
	public void Save ()
	{
		Singleton<ManagerPlayerPrefs>.instance.SetString (KEY_PLAYER_PREFS, JsonUtility.ToJson (this));
	}
	
	public bool Equals (BulleyeInfo info)
	{
		// Compares ids only, not clusters.
		return id == info.id;
	}
}
