/*
 * Calls UpdateGUI on enable and on each Localization.onLocalize event, subscribing in OnEnable and
 * removing the handler in OnDisable.
 */
using UnityEngine;


public class GUIWdPlayerLevel : MonoBehaviour
{
	public UILabel lbLevel;
	
	private void OnEnable()
	{
		UpdateGUI();
		Localization.onLocalize += UpdateGUI;
	}
	
	private void OnDisable()
	{
		Localization.onLocalize -=UpdateGUI;
	}
	
	private void UpdateGUI()
	{
	}
	
	private void OnLevelUp(int level)
	{
		UpdateGUI();
	}
	
}
