using UnityEngine;

/// <summary>
/// One checkpoint row of the sprint result panel: its name and partial time, dashes when it was not
/// reached.
/// </summary>
public class GUIWdSprintTrack : MonoBehaviour
{
    public UILabel lbCheckpoint;
    public UILabel lbTime;

    public void UpdateSpeedLabel(string checkpointName, float partialTime)
    {
        lbCheckpoint.text = checkpointName;
        lbTime.text = partialTime < 0 ? "--:--" : Converter.SecondsToRaceTime(partialTime, true);
    }
}
