using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garage view: walks the cars, locked ones too, and tells which one is selected. An unlocked
/// car shown is also the car to drive (ManagerCarLoader.selectedCarInfo).
/// </summary>
public class GUIControllerGarage : MonoBehaviour
{
    private static GUIControllerGarage _instance;

    /// <summary>
    /// Found in the scene on first use and cached; null when the scene has none.
    /// </summary>
    public static GUIControllerGarage instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<GUIControllerGarage>();
            }
            return _instance;
        }
    }

    public GarageCarsManager garageCarsManager;
    public GUISpCarIcon spCarIcon;
    public UIWidget wdLocked;
    public UIWidget wdDriveButton;
    public GUIPnCarProgress pnCarProgress;

    private CarInfo selectedCarInfo;

    void Awake()
    {
        spCarIcon.Initialize();
    }

    public void NextCar()
    {
        ShowCar(1);
    }

    public void PreviousCar()
    {
        ShowCar(-1);
    }

    private void ShowCar(int step)
    {
        List<CarInfo> cars = Singleton<ManagerCarInfo>.instance.cars;
        ShowCar(cars[(cars.IndexOf(selectedCarInfo) + step + cars.Count) % cars.Count]);
    }

    public CarInfo GetSelectedCarInfo()
    {
        return selectedCarInfo;
    }

    /// <summary>
    /// Selects the car and shows it; an unlocked one becomes the car to drive.
    /// </summary>
    public void ShowCar(CarInfo carInfo)
    {
        selectedCarInfo = carInfo;
        if (carInfo.IsUnlock())
        {
            Singleton<ManagerCarLoader>.instance.selectedCarInfo = carInfo;
        }
        garageCarsManager.UpdagetGUI();
    }

    /// <summary>
    /// Shows the selected car's icon, whether it is locked, and, when it is not, the drive button
    /// and its upgrade panel.
    /// </summary>
    public void UpdateGUI()
    {
        bool unlocked = selectedCarInfo.IsUnlock();
        spCarIcon.UpdateGUI(selectedCarInfo);
        NGUITools.SetActive(wdLocked.gameObject, !unlocked);
        NGUITools.SetActive(wdDriveButton.gameObject, unlocked);
        NGUITools.SetActive(pnCarProgress.gameObject, unlocked);
        if (unlocked)
        {
            pnCarProgress.UpdateInfo(selectedCarInfo);
        }
    }
}
