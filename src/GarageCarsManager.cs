using UnityEngine;

/// <summary>
/// The cars shown in the garage and their buttons.
/// </summary>
public class GarageCarsManager : MonoBehaviour
{
    public void Initialize()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void SetCarButtonActive(bool active)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void UpdagetGUI()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }

    public void ShowCarWithID(int carID)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
