using UnityEngine;

/// <summary>
/// The garage view: walks the cars and tells which one is selected.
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

    public void NextCar()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void PreviousCar()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public CarInfo GetSelectedCarInfo()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
