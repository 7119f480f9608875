using UnityEngine;

/// <summary>
/// The cars parked in the garage, one slot each, and their buttons.
/// </summary>
public class GarageCarsManager : MonoBehaviour
{
    public GarageCar[] garageCars;

    /// <summary>
    /// Shows the car to drive, or the first car when none was chosen yet.
    /// </summary>
    public void Initialize()
    {
        CarInfo carInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
        GUIControllerGarage.instance.ShowCar(carInfo != null ? carInfo : Singleton<ManagerCarInfo>.instance.cars[0]);
    }

    public void SetCarButtonActive(bool active)
    {
        foreach (GarageCar garageCar in garageCars)
        {
            garageCar.carButton.enabled = active;
        }
    }

    /// <summary>
    /// Parks the cars unlocked now, marks the selected one, and updates the garage view.
    /// </summary>
    public void UpdagetGUI()
    {
        foreach (GarageCar garageCar in garageCars)
        {
            // Enabled again, each slot shows itself only while its car is unlocked.
            garageCar.gameObject.SetActive(false);
            garageCar.gameObject.SetActive(true);
            if (garageCar.gameObject.activeSelf)
            {
                garageCar.SwitchCarSelector();
            }
        }
        GUIControllerGarage.instance.UpdateGUI();
    }

    public void ShowCarWithID(int carID)
    {
        GUIControllerGarage.instance.ShowCar(Singleton<ManagerCarInfo>.instance.GetCarInfoById(carID));
    }
}
