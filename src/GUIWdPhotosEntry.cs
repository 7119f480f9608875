/*
 * Shows completed photos against all photos, recounted on every enable and drawn by the base
 * class.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdPhotosEntry : GUIWdExplorationEntry
{
	//======================================
	//Variables
	//======================================
	private List<PhotoInfo> photoInfos;

	//======================================
	//Unity Callbacks
	//======================================
	private void OnEnable()
	{
		UpdateGUI();								
	}
	
	//======================================
	//Metodos
	//======================================
	private void UpdateGUI()
	{
		photoInfos = Singleton<ManagerPlayerProgress>.instance.photos.photoInfos;
		
		int total = photoInfos.Count;		
		// A photo counts only when completed is true; once every photo is completed the base class
		// switches the background to RojoPrincipal.
		int amount = photoInfos.FindAll(x=>x.completed==true).Count;
		
		UpdateGUI(total, amount);
	}
}
