/*
 * While enabled, registers its close action with BackButton; on disable, returns back-button
 * handling to the main menu if one exists. Its buttons quit the application or close the popup.
 */
using UnityEngine;

public class PopUpExitApplication : MonoBehaviour 
{
	
	private void OnEnable()
	{
		Singleton<BackButton>.instance.AddAction(this.ClosePopUpAction);
	}
	
	private void OnDisable()
	{
		if (GUIControllerMainMenu.instance != null)
		{
			GUIControllerMainMenu.instance.RegisterBackButtonAction();
		}
	}
	
	public void CloseApplication()
	{
		Application.Quit();
	}
	
	public void ClosePopUp()
	{
		Singleton<BackButton>.instance.ExecuteBackButtonAction();
	}
	
	public void ClosePopUpAction()
	{		
		this.gameObject.SetActive(false);
	}
}
