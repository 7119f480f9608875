using UnityEngine;

/// <summary>
/// Shows a car's upgrade level on its model; the model is blank here, so it keeps the percentage.
/// </summary>
public class UpgradeManagerSimple : MonoBehaviour
{
    public float upgradePercentage;

    public void SetUpgradePercentage(float percentage)
    {
        upgradePercentage = percentage;
    }
}
