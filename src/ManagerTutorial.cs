using UnityEngine;

/// <summary>
/// The tutorial steps the player has seen.
/// </summary>
public class ManagerTutorial : Singleton<ManagerTutorial>
{
    public bool carTrunk;
    public TutorialInfo infoFirstTimeTrunkFullInGame = new TutorialInfo();

    public void CheckUpgradeable()
    {
        throw new System.NotImplementedException("cars, issue 5");
    }
}
