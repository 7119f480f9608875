using UnityEngine;

/// <summary>
/// Times driving at or above the speed in auxiliarValue: each call with such a speed adds
/// Time.fixedDeltaTime, so it assumes one call per physics step; the time adds up over separate
/// runs, and slower calls add nothing.
/// </summary>
public class MissionSpeedLimitTime : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        if (progress >= missionData.auxiliarValue)
        {
            missionDataPrefs.currentValue += Time.fixedDeltaTime;
            tempcheck = CheckProgress();
            if (tempcheck && missionSlot != null)
            {
                missionSlot.MissionCompleted();
            }
        }
    }

    public override bool CheckProgress()
    {
        if (missionDataPrefs.currentValue >= this.missionData.targetValue)
        {
            this.missionDataPrefs.state = MissionState.COMPLETED;
            this.missionDataPrefs.currentValue = this.missionData.targetValue;
            return true;
        }
        return false;
    }

    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}
