/*
 * Keeps the drive control setting in step with a group of toggles: each toggle initializes on
 * enable, and a value change saves the active toggle's control and highlights it.
 */
using UnityEngine;

public class GUIWdPlayerSettingsDriveControl : MonoBehaviour
{
    public GUIWdToggleDriveControl[] toggleDriveControl;

    private void OnEnable()
    {
        foreach (var t in toggleDriveControl)
        {
            t.Initialize();
        }
    }

    public void OnValueChange()
    {
        // If no toggle in group 4 is active, or the active one is not a GUIWdToggleDriveControl,
        // the cast gives null and the setting is left alone.
        var activeToggle = (UIToggle.GetActiveToggle(4) as GUIWdToggleDriveControl);
        if (activeToggle != null)
        {
            Singleton<ManagerPlayerSettigns>.instance.driveControl = activeToggle.driveControl;
            Logger.Log("Drive Control: " + activeToggle.driveControl);
            UpdateLabelColor(activeToggle.driveControl);
        }
    }

    private void UpdateLabelColor(DriveControl driveControl)
    {
        foreach (var toggle in toggleDriveControl)
        {
            if (toggle.driveControl != driveControl)
            {
                toggle.Activate(false);
            }
            else
            {
                toggle.Activate(true);
            }
        }
    }
}
