/*
 * Shows a time in a label using default float-to-string formatting.
 */
using UnityEngine;

public class Gui_SprintPartialTimeEntry : MonoBehaviour
{
    public UILabel timeLabel;

    public void UpdateTimeLabel(float time)
    {
        timeLabel.text = "" + time;
    }
}
