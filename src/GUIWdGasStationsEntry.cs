/*
 * Shows visited gas stations against all known ones, recounted each time the object is enabled and
 * drawn by the base class.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdGasStationsEntry : GUIWdExplorationEntry 
{	
	//======================================
	//Variables
	//======================================
	private List<GasStationInfo> gasStationInfos;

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
		gasStationInfos = Singleton<ManagerPlayerProgress>.instance.gasStations.gasStationInfos;
		
		int total = gasStationInfos.Count;		
		// Example: 3 visited out of 12 gives the label "3 / 12" and a bar fill of 0.25; an empty
		// list gives 0 / 0 and an empty bar.
		int amount = gasStationInfos.FindAll(x=>x.visited==true).Count;
		
		UpdateGUI(total, amount);
	}
}
