/// <summary>
/// Adds each scratch the car takes; counts only while a slot is assigned.
/// </summary>
public class MissionScratchCount : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        // Only a running mission counts, so once CheckProgress marks it COMPLETED, later scratches
        // return here and MissionCompleted is not called again.
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        if (missionSlot != null)
        {
            missionDataPrefs.currentValue += progress;
            tempcheck = CheckProgress();
            if (tempcheck && missionSlot != null)
            {
                missionSlot.MissionCompleted();
            }
        }
    }

    public override bool CheckProgress()
    {
        // Reaching the target completes the mission and clamps the value to it: with target 10, a
        // count of 9 plus 3 scratches is kept as 10.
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
