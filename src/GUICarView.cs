/*
 * Car viewer screen whose buttons step through garage cars, and whose back action returns to the
 * main menu and hides this view.
 */
using UnityEngine;

public class GUICarView : MonoBehaviour
{
	void OnEnable()
	{
		// The action is added again every time the view is enabled.
		BackButton.instance.AddAction(BackButtonAction);
	}
	
	void BackButtonAction()
	{
		GUIControllerMainMenu.instance.GoToMainMenu();
		gameObject.SetActive(false);
	}
	
	public void NextCar()
	{
		Logger.Log("NextCar");
		GUIControllerGarage.instance.NextCar();
	}
	
	public void PreviousCar()
	{
		Logger.Log("PreviousCar");
		GUIControllerGarage.instance.PreviousCar();
	}
}
