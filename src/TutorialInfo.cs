/// <summary>
/// One tutorial step.
/// </summary>
[System.Serializable]
public class TutorialInfo
{
    public bool isComplete;
}
