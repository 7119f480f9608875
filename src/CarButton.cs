/*
 * Clicking this object's collider dispatches on one static mode that every CarButton shares, so
 * setting it changes the behaviour of all buttons.
 */
using UnityEngine;

public class CarButton : MonoBehaviour 
{
	public enum FUNCTION
	{
		GO_TO_CAR_VIEW,
		GO_TO_FREE_VIEW,
	};

	public static FUNCTION function;
	
	public CarInfo carInfo
	{ get; set; }

	void OnMouseUp()
	{
		switch(function)
		{
		case FUNCTION.GO_TO_CAR_VIEW:
			GoToCarView();
			break;
		case FUNCTION.GO_TO_FREE_VIEW:
			GoToFreeView();
			break;
		}
	}

	private void GoToCarView()
	{
	}

	private void GoToFreeView()
	{
	}
}
