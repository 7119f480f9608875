using UnityEngine;

/// <summary>
/// One checkpoint row of the sprint result panel: its name and partial time.
/// </summary>
public class GUIWdSprintTrack : MonoBehaviour
{
    public void UpdateSpeedLabel(string checkpointName, float partialTime)
    {
        throw new System.NotImplementedException("challenges, issue 7");
    }
}
