/*
 * Implements each concrete mission kind as a Mission subclass whose RecordProgress turns one raw
 * input into stored progress. Every RecordProgress first returns unless the state is IN_PROGRESS.
 * Most then add to currentValue and call CheckProgress, which, on reaching targetValue, sets
 * COMPLETED and clamps the value to the target. Because the state becomes COMPLETED, later input
 * is ignored, and missionSlot.MissionCompleted runs once per run until the state is set to
 * IN_PROGRESS again. The kinds differ in their gating: whether a slot is required before counting,
 * whether short inputs are dropped, and whether progress adds up or is judged one input at a time.
 */
using UnityEngine;

/// <summary>
/// Counts picked bull's-eyes. Input is added only while a slot is assigned, so picks made with no
/// slot are not stored.
/// </summary>
public class MissionBullEyeCount : Mission
{
    /// <summary>
    /// Holds the last CheckProgress result, read only right after it is set.
    /// </summary>
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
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

    /// <summary>
    /// Example: with target 5 and current 4, one more pick makes 5, so the state becomes COMPLETED
    /// and 5 is kept.
    /// </summary>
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

    /// <summary>
    /// Adds nothing to the base reset.
    /// </summary>
    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}

/// <summary>
/// Same flow as the count mission, but the input is a reward amount, so one pick can overshoot:
/// with target 100 and current 80, a pick worth 50 gives 130, which is clamped to 100.
/// </summary>
public class MissionBullEyeRewardCount : Mission
{
    private bool tempcheck;
    public override void RecordProgress(float progress)
    {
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

/// <summary>
/// Tracks one unbroken burnout streak measured in time; there is no slot check, so the streak
/// builds even with no slot.
/// </summary>
public class MissionBurnoutTimeAtOnce : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        // A positive input adds one Time.fixedDeltaTime whatever its size, and zero or negative
        // resets the streak. Example: with a fixed step of 0.02 and target 3, about 150
        // consecutive positive calls complete it, and one zero in between starts over.
        if (progress > 0)
        {
            missionDataPrefs.currentValue += Time.fixedDeltaTime;
            tempcheck = CheckProgress();
            if (tempcheck && missionSlot != null)
            {
                missionSlot.MissionCompleted();
            }
        }
        else
        {
            missionDataPrefs.currentValue = 0;
        }
    }

    /// <summary>
    /// On completion this stores auxiliarValue, not targetValue, as the current value.
    /// </summary>
    public override bool CheckProgress()
    {
        if (missionDataPrefs.currentValue >= this.missionData.targetValue)
        {
            this.missionDataPrefs.state = MissionState.COMPLETED;
            this.missionDataPrefs.currentValue = this.missionData.auxiliarValue;
            return true;
        }
        return false;
    }

    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}

/// <summary>
/// Each completed challenge adds the input, which is 1 from the recorder; it counts only while a
/// slot is assigned.
/// </summary>
public class MissionCompleteChallengeCount : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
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

/// <summary>
/// Each applied customization adds the input, counted only while a slot is assigned.
/// </summary>
public class MissionCustomizeCar : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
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

/// <summary>
/// Counts objects of one breakable type. The input is the type's integer value, and only a match
/// with auxiliarValue adds 1; the input's size is never added.
/// </summary>
public class MissionDestroyObject : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        // The cast truncates the float before comparing. Example: with auxiliarValue 2, destroying
        // type 2 adds 1 and type 3 adds nothing.
        if (missionSlot != null && (int)progress == this.missionData.auxiliarValue)
        {
            missionDataPrefs.currentValue++;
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

public class MissionDriftDistance : Mission
{
    private bool tempcheck;
    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        // There is no slot check, so distance keeps adding up and can even complete the mission
        // with no slot assigned; MissionCompleted is then not called.
        missionDataPrefs.currentValue += progress;
        tempcheck = CheckProgress();
        if (tempcheck && missionSlot != null)
        {
            missionSlot.MissionCompleted();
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

/// <summary>
/// Same accumulation as drift distance, fed by driven distance and also without a slot check.
/// </summary>
public class MissionDriveDistance : Mission
{
    private bool tempcheck;
    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        missionDataPrefs.currentValue += progress;
        tempcheck = CheckProgress();
        if (tempcheck && missionSlot != null)
        {
            missionSlot.MissionCompleted();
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

/// <summary>
/// Counts jumps, not airtime.
/// </summary>
public class MissionJumpCount : Mission
{
    private bool tempcheck;
    const float minimunTimeToBeJump = 0.5f;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        // Airtime under 0.5 is not a jump. Example: inputs 0.3, 0.6 and 1.2 give a count of 2.
        if (progress >= minimunTimeToBeJump)
        {
            missionDataPrefs.currentValue++;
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

/// <summary>
/// Trigger jumps each add the input, which is 1 per trigger hit from the recorder, with no slot
/// check. The truck and tube platform kinds below work the same way.
/// </summary>
public class MissionJumpDoughnut : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        missionDataPrefs.currentValue += progress;
        tempcheck = CheckProgress();
        if (tempcheck && missionSlot != null)
        {
            missionSlot.MissionCompleted();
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

/// <summary>
/// Needs a single jump of at least targetValue. Shorter jumps leave progress unchanged instead of
/// adding up.
/// </summary>
public class MissionJumpTimeAtOnce : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        if (progress >= missionData.targetValue)
        {
            // Stores the jump time itself, and this CheckProgress does not clamp. Example: with
            // target 2, a 2.7 jump stores 2.7 and completes the mission.
            missionDataPrefs.currentValue = progress;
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
            return true;
        }
        return false;
    }

    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}

public class MissionJumpTotalTime : Mission
{
    private bool tempcheck;
    const float minimunTimeToBeJump = 0.5f;

    /// <summary>
    /// Adds the whole airtime of each jump of at least 0.5. Example: with target 5 and inputs 0.3,
    /// 2.0 and 3.5, the 0.3 is dropped, the sum reaches 5.5, and it is clamped to 5.
    /// </summary>
    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        if (progress >= minimunTimeToBeJump)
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

/// <summary>
/// Same as the doughnut mission, fed by truck ramp hits.
/// </summary>
public class MissionJumpTruck : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        missionDataPrefs.currentValue += progress;
        tempcheck = CheckProgress();
        if (tempcheck && missionSlot != null)
        {
            missionSlot.MissionCompleted();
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

/// <summary>
/// Same as the doughnut mission, fed by tube platform hits.
/// </summary>
public class MissionJumpTubePlatform : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
        if (missionDataPrefs.state != MissionState.IN_PROGRESS)
            return;

        missionDataPrefs.currentValue += progress;
        tempcheck = CheckProgress();
        if (tempcheck && missionSlot != null)
        {
            missionSlot.MissionCompleted();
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

/// <summary>
/// Counts photos; input counts only while a slot is assigned.
/// </summary>
public class MissionPhotoCount : Mission
{
    private bool tempcheck;
    public override void RecordProgress(float progress)
    {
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

/// <summary>
/// Counts collected gas stations. Like the photo count, input counts only while a slot is assigned.
/// </summary>
public class MissionRepairCar : Mission
{
    private bool tempcheck;

    public override void RecordProgress(float progress)
    {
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
        if (missionDataPrefs.currentValue >= this.missionData.targetValue)
        {
            this.missionDataPrefs.state = MissionState.COMPLETED;
            this.missionDataPrefs.currentValue = this.missionData.targetValue;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Base reset only: zero progress, UNASSIGNED, and the slot cleared.
    /// </summary>
    public override void ResetProgress()
    {
        base.ResetProgress();
    }
}
