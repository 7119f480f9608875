using UnityEngine;

/// <summary>
/// Shows a car's upgrade level on its model.
/// </summary>
public class UpgradeManagerSimple : MonoBehaviour
{
    public void SetUpgradePercentage(float percentage)
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
