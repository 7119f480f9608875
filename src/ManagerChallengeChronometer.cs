/// <summary>
/// Rotates the available challenges on a timer and knows the car each one requires.
/// </summary>
public class ManagerChallengeChronometer : Singleton<ManagerChallengeChronometer>
{
    public delegate void ChallengesAvailableReloadCallBack();

    public static event ChallengesAvailableReloadCallBack OnChallengesAvailableReload;

    public ChronometerItemsController chronoController;

    public _ManagerChallengeChronometer managerData;

    /// <summary>
    /// The id of the car the challenge saved under playerPrefsKey requires.
    /// </summary>
    public int GetCarRequirement(string playerPrefsKey)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
