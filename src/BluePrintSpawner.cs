using UnityEngine;

/// <summary>
/// Shows one blueprint pickup at a level spot; the spot's id selects which saved blueprint entry
/// drives it.
/// </summary>
public class BluePrintSpawner : MonoBehaviour 
{
	// Config
	public int id;
	public GameObject blueprintObject;
	public BluePrintInfoTrigger bit;

	// Info
	BluePrintInfo info;
	

	void OnEnable() 
	{
		LoadBluePrint ();
	}


	
	//
	// Blueprints
	//
	void LoadBluePrint ()
	{
		//
		// Get the data and please notice that every spawner has
		// a unique ID on the level.
		// 
		info = ManagerBluePrint.instance.GetBlueprintBySpawnerId (id);
		
		if (ManagerBluePrint.instance.isDebug)
			info = ManagerBluePrint.instance.GetBluePrintsActive ();
		
		// Hidden first so a spot with no entry, an inactive entry or a collected one stays hidden.
		blueprintObject.SetActive (false);

		if (info == null)
			return;

		// Load the trigger with the corresponding data before showing it, so its OnEnable reads
		// this entry and keeps the collider on.
		if (info.isActive && (!info.collected) && bit != null) 
		{
			bit.Load (info);
			blueprintObject.SetActive(true);
		}
	}

	
	// 
	// Editor
	//
	void Reset ()
	{
		// Editor reset takes the id from the object name after the first underscore, so a name
		// without one throws.
		id = int.Parse (this.gameObject.name.Split ('_')[1]);
	}


}
