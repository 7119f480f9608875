using UnityEngine;

/// <summary>
/// Shows one target at a level spot; the spot's id selects which saved target entry drives it.
/// </summary>
public class BulleEyeSpawner : MonoBehaviour 
{
	// Config
	public int id;
	public GameObject bulleyeObject;
	public BulleyeInfoTrigger bit;

	// Info
	BulleyeInfo info;
	
	
	void OnEnable() 
	{
		LoadBulleye ();
	}
	
	
	//
	// Bulleye
	//
	void LoadBulleye ()
	{
		//
		// Get the data and please notice that every spawner has
		// a unique ID on the level.
		// 
		info = ManagerBulleye.instance.getCollectionableById (id);
		
		if (ManagerBulleye.instance.isDebug)
			info = ManagerBulleye.instance.GetBulleyeActive ();
		
		// Hidden first so a spot with no entry, an inactive entry or a collected one stays hidden.
		bulleyeObject.SetActive (false);

		if (info == null)
			return;

		// Load the trigger with the corresponding data
		if (info.isBulleyeActive && (!info.collected) && bit != null) 
		{
			bulleyeObject.SetActive(true);
			bit.Load (info);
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
