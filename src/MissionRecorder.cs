/*
 * Routes gameplay events to the active missions that track them. Each mission type has its own
 * list, and AddActiveMission and RemoveActiveMission file a Mission into the list matching its
 * missionData.mission value by casting it to the concrete subclass. Progress arrives two ways:
 * static events subscribed in OnEnable call private handlers, and other code calls the public
 * Update methods directly. Every handler loops over one list and calls RecordProgress on each
 * entry. Start hands this recorder to the MissionsManager singleton, which then adds its missions,
 * and the three trigger-based jump kinds raise static events so trigger objects can be switched on
 * and off.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Payload of the enable and disable events below: the trigger kind that now has, or no longer has,
/// an active mission.
/// </summary>
public delegate void MissionTriggerEnable(MissionTriggerType missionTriggerType);
public delegate void MissionTriggerDisable(MissionTriggerType missionTriggerType);

public class MissionRecorder : MonoBehaviour
{
    /// <summary>
    /// Static, so one invocation list is shared by every recorder instance. It is raised on every
    /// add of a truck, doughnut or tube platform mission, even when that kind is already enabled.
    /// </summary>
    public static event MissionTriggerEnable OnMissionTriggerEnabled;
    /// <summary>
    /// Raised only when the last mission of a trigger kind leaves its list.
    /// </summary>
    public static event MissionTriggerDisable OnMissionTriggerDisabled;

    /// <summary>
    /// One list per mission type, each holding only the subclass that matches its type. The Add and
    /// Remove switches and every Update loop assume these lists are non-null.
    /// </summary>
    public List<MissionDriveDistance> driveDistanceMissions;
    public List<MissionDriftDistance> driftDistanceMissions;
    public List<MissionPhotoCount> photoCounterMissions;
    public List<MissionJumpTotalTime> jumpTimeMissions;
    public List<MissionJumpTimeAtOnce> jumpTimeAtOnce;
    public List<MissionJumpCount> jumpCountMissions;
    public List<MissionCustomizeCar> customizeCarMissions;
    public List<MissionDestroyObject> destroyBreakablesMissions;
    public List<MissionSpeedLimitTime> speedLimitTimeMissions;
    public List<MissionScratchCount> scratchCountMissions;
    public List<MissionJumpTruck> jumpTruckMissions;
    public List<MissionJumpDoughnut> jumpDoughnutMissions;
    public List<MissionJumpTubePlatform> jumpTubePlatformMissions;
    public List<MissionCompleteChallengeCount> completeChallengeCountMissions;
    public List<MissionBullEyeCount> bullEyeCountMissions;
    public List<MissionBullEyeRewardCount> bullEyeRewardCountMissions;
    public List<MissionBurnoutTimeAtOnce> burnoutTimeAtOnceMissions;
    public List<MissionRepairCar> repairCarMissions;

    /// <summary>
    /// Each += here must stay paired with a -= in OnDisable. The events are static, so otherwise
    /// they would keep a reference to this recorder and keep calling it after it is disabled.
    /// </summary>
    private void OnEnable()
    {
        PhotoInfo.OnPhotoTaken += UpdatePhotoCounter;
        GUIControllerWorkshop.OnCarCustomizationApply += UpdateCarCustomization;
        MissionTriggerBehaviour.OnMissionTriggerTriggered += UpdateTriggerMissions;
        Challenge.OnChallengeCompleted += UpdateCompleteChallengeCountMissions;
        ManagerBulleye.OnCollectionableInfoPicked += UpdateBullEyeMissions;
        GasStationTrigger.OnGasStationCollected += UpdateRepair;
    }

    private void OnDisable()
    {
        PhotoInfo.OnPhotoTaken -= UpdatePhotoCounter;
        GUIControllerWorkshop.OnCarCustomizationApply -= UpdateCarCustomization;
        MissionTriggerBehaviour.OnMissionTriggerTriggered -= UpdateTriggerMissions;
        Challenge.OnChallengeCompleted -= UpdateCompleteChallengeCountMissions;
        ManagerBulleye.OnCollectionableInfoPicked -= UpdateBullEyeMissions;
        GasStationTrigger.OnGasStationCollected -= UpdateRepair;
    }

    /// <summary>
    /// Unity runs OnEnable before Start, so the event handlers are already subscribed before the
    /// manager fills the lists.
    /// </summary>
    private void Start()
    {
        Init(Singleton<MissionsManager>.instance);
    }

    /// <summary>
    /// Sets the manager's back-reference first and then asks it to add its missions. A null manager
    /// leaves every list as it is.
    /// </summary>
    public void Init(MissionsManager missionsManager)
    {
        if (missionsManager != null)
        {
            missionsManager.missionRecorder = this;
            missionsManager.AddMissionsToMissionRecorder();
        }
    }

    /// <summary>
    /// Chooses the list from missionData.mission, not from the object's runtime type, so the cast
    /// throws InvalidCastException if the two disagree. Type values without a case are ignored.
    /// Adding the same mission twice puts it in the list twice, and it then gets every progress
    /// update twice.
    /// </summary>
    public void AddActiveMission(Mission mission)
    {
        switch (mission.missionData.mission)
        {
            case MissionType.DRIFT_DISTANCE:
                driftDistanceMissions.Add((MissionDriftDistance)mission);
                break;
            case MissionType.DRIVEN_DISTANCE:
                driveDistanceMissions.Add((MissionDriveDistance)mission);
                break;
            case MissionType.JUMP_TIME:
                jumpTimeMissions.Add((MissionJumpTotalTime)mission);
                break;
            case MissionType.JUMP_TIME_AT_ONCE:
                jumpTimeAtOnce.Add((MissionJumpTimeAtOnce)mission);
                break;
            case MissionType.PHOTO_COUNTER:
                photoCounterMissions.Add((MissionPhotoCount)mission);
                break;
            case MissionType.JUMP_COUNT:
                jumpCountMissions.Add((MissionJumpCount)mission);
                break;
            case MissionType.CUSTOMIZE_CAR:
                customizeCarMissions.Add((MissionCustomizeCar)mission);
                break;
            case MissionType.REPAIR_CAR:
                repairCarMissions.Add((MissionRepairCar)mission);
                break;
            case MissionType.DESTROY_BREAKABLES:
                destroyBreakablesMissions.Add((MissionDestroyObject)mission);
                break;
            case MissionType.SPEED_LIMIT_TIME:
                speedLimitTimeMissions.Add((MissionSpeedLimitTime)mission);
                break;
            case MissionType.SCRATCH_COUNT:
                scratchCountMissions.Add((MissionScratchCount)mission);
                break;
            // For the three trigger kinds, the enable event fires on every add, so listeners hear
            // it again for a second mission of the same kind.
            case MissionType.JUMP_TRUCK:
                jumpTruckMissions.Add((MissionJumpTruck)mission);
                // The null check skips the call when nobody has subscribed, since invoking a null
                // event throws NullReferenceException.
                if (OnMissionTriggerEnabled != null)
                {
                    OnMissionTriggerEnabled(MissionTriggerType.TRUCK_RAMP);
                }
                break;
            case MissionType.JUMP_DOUGHNUT:
                jumpDoughnutMissions.Add((MissionJumpDoughnut)mission);
                if (OnMissionTriggerEnabled != null)
                {
                    OnMissionTriggerEnabled(MissionTriggerType.DOUGNUT);
                }
                break;
            case MissionType.JUMP_TUBE_PLATFORM:
                jumpTubePlatformMissions.Add((MissionJumpTubePlatform)mission);
                if (OnMissionTriggerEnabled != null)
                {
                    OnMissionTriggerEnabled(MissionTriggerType.TUBE_PLATFORM);
                }
                break;
            case MissionType.COMPLETE_CHALLENGE_COUNT:
                completeChallengeCountMissions.Add((MissionCompleteChallengeCount)mission);
                break;
            case MissionType.BULLEYE_COUNT:
                bullEyeCountMissions.Add((MissionBullEyeCount)mission);
                break;
            case MissionType.BULLEYE_REWARD_COUNT:
                bullEyeRewardCountMissions.Add((MissionBullEyeRewardCount)mission);
                break;
            case MissionType.BURNOUT_TIME_AT_ONCE:
                burnoutTimeAtOnceMissions.Add((MissionBurnoutTimeAtOnce)mission);
                break;
        }
    }

    /// <summary>
    /// Mirrors AddActiveMission. List.Remove drops only the first matching entry and does nothing
    /// if the mission is absent, so a mission added twice needs two removals.
    /// </summary>
    public void RemoveActiveMission(Mission mission)
    {
        switch (mission.missionData.mission)
        {
            case MissionType.DRIFT_DISTANCE:
                driftDistanceMissions.Remove((MissionDriftDistance)mission);
                break;
            case MissionType.DRIVEN_DISTANCE:
                driveDistanceMissions.Remove((MissionDriveDistance)mission);
                break;
            case MissionType.JUMP_TIME:
                jumpTimeMissions.Remove((MissionJumpTotalTime)mission);
                break;
            case MissionType.JUMP_TIME_AT_ONCE:
                jumpTimeAtOnce.Remove((MissionJumpTimeAtOnce)mission);
                break;
            case MissionType.PHOTO_COUNTER:
                photoCounterMissions.Remove((MissionPhotoCount)mission);
                break;
            case MissionType.JUMP_COUNT:
                jumpCountMissions.Remove((MissionJumpCount)mission);
                break;
            case MissionType.CUSTOMIZE_CAR:
                customizeCarMissions.Remove((MissionCustomizeCar)mission);
                break;
            case MissionType.REPAIR_CAR:
                repairCarMissions.Remove((MissionRepairCar)mission);
                break;
            case MissionType.DESTROY_BREAKABLES:
                destroyBreakablesMissions.Remove((MissionDestroyObject)mission);
                break;
            case MissionType.SPEED_LIMIT_TIME:
                speedLimitTimeMissions.Remove((MissionSpeedLimitTime)mission);
                break;
            case MissionType.SCRATCH_COUNT:
                scratchCountMissions.Remove((MissionScratchCount)mission);
                break;
            // Disables the trigger only when no other mission of the same trigger type is left in
            // the list.
            case MissionType.JUMP_TRUCK:
                jumpTruckMissions.Remove((MissionJumpTruck)mission);
                // Example: with two truck missions active, removing the first leaves Count 1 and
                // raises nothing, and removing the second leaves Count 0 and raises the disable
                // event.
                if (OnMissionTriggerDisabled != null && jumpTruckMissions.Count == 0)
                {
                    OnMissionTriggerDisabled(MissionTriggerType.TRUCK_RAMP);
                }
                break;
            case MissionType.JUMP_DOUGHNUT:
                jumpDoughnutMissions.Remove((MissionJumpDoughnut)mission);
                if (OnMissionTriggerDisabled != null && jumpDoughnutMissions.Count == 0)
                {
                    OnMissionTriggerDisabled(MissionTriggerType.DOUGNUT);
                }
                break;
            case MissionType.JUMP_TUBE_PLATFORM:
                jumpTubePlatformMissions.Remove((MissionJumpTubePlatform)mission);
                if (OnMissionTriggerDisabled != null && jumpTubePlatformMissions.Count == 0)
                {
                    OnMissionTriggerDisabled(MissionTriggerType.TUBE_PLATFORM);
                }
                break;
            case MissionType.COMPLETE_CHALLENGE_COUNT:
                completeChallengeCountMissions.Remove((MissionCompleteChallengeCount)mission);
                break;
            case MissionType.BULLEYE_COUNT:
                bullEyeCountMissions.Remove((MissionBullEyeCount)mission);
                break;
            case MissionType.BULLEYE_REWARD_COUNT:
                bullEyeRewardCountMissions.Remove((MissionBullEyeRewardCount)mission);
                break;
            case MissionType.BURNOUT_TIME_AT_ONCE:
                burnoutTimeAtOnceMissions.Remove((MissionBurnoutTimeAtOnce)mission);
                break;
        }
    }

    #region UPDATES
    /// <summary>
    /// The Update methods below share one shape: the caller passes a raw measurement, and each
    /// mission decides in its own RecordProgress whether and how it counts.
    /// </summary>
    public void UpdateDriftDistanceMissions(float distance)
    {
        for (int i = 0; i < driftDistanceMissions.Count; i++)
        {
            driftDistanceMissions[i].RecordProgress(distance);
        }
    }

    public void UpdateDriveDistanceMissions(float distance)
    {
        for (int i = 0; i < driveDistanceMissions.Count; i++)
        {
            driveDistanceMissions[i].RecordProgress(distance);
        }
    }

    public void UpdateJumpTimeMissions(float time)
    {
        for (int i = 0; i < jumpTimeMissions.Count; i++)
        {
            jumpTimeMissions[i].RecordProgress(time);
        }
    }

    public void UpdateJumpTimeAtOnce(float time)
    {
        for (int i = 0; i < jumpTimeAtOnce.Count; i++)
        {
            jumpTimeAtOnce[i].RecordProgress(time);
        }
    }

    /// <summary>
    /// The argument is a jump's airtime, not a count; each MissionJumpCount adds one jump when the
    /// airtime is at least 0.5.
    /// </summary>
    public void UpdateJumpCounter(float time)
    {
        for (int i = 0; i < jumpCountMissions.Count; i++)
        {
            jumpCountMissions[i].RecordProgress(time);
        }
    }

    public void UpdateScratchCountMissions(float count)
    {
        for (int i = 0; i < scratchCountMissions.Count; i++)
        {
            scratchCountMissions[i].RecordProgress(count);
        }
    }

    /// <summary>
    /// The PhotoInfo is ignored, so every photo taken adds exactly 1 to each photo mission,
    /// whatever was photographed.
    /// </summary>
    void UpdatePhotoCounter(PhotoInfo photoInfo)
    {
        for (int i = 0; i < photoCounterMissions.Count; i++)
        {
            photoCounterMissions[i].RecordProgress(1.0f);
        }
    }

    /// <summary>
    /// Each applied customization adds 1, whatever was changed.
    /// </summary>
    void UpdateCarCustomization()
    {
        for (int i = 0; i < customizeCarMissions.Count; i++)
        {
            customizeCarMissions[i].RecordProgress(1.0f);
        }
    }

    /// <summary>
    /// The station id is ignored, so each collected gas station adds 1 to every repair mission.
    /// </summary>
    void UpdateRepair(string id)
    {
        for (int i = 0; i < repairCarMissions.Count; i++)
        {
            repairCarMissions[i].RecordProgress(1.0f);
        }
    }

    /// <summary>
    /// Passes the breakable type as its enum integer value. Each MissionDestroyObject counts it
    /// only when it equals that mission's auxiliarValue, so one destroyed object can advance some
    /// destroy missions and not others.
    /// </summary>
    public void UpdateObjectDestruction(MissionBreakableType breakableObjecType)
    {
        for (int i = 0; i < destroyBreakablesMissions.Count; i++)
        {
            destroyBreakablesMissions[i].RecordProgress((int)breakableObjecType);
        }
    }

    /// <summary>
    /// The speed is passed through unchanged; each MissionSpeedLimitTime decides what it does with
    /// it.
    /// </summary>
    public void UpdateSpeedLimitTimeMissions(float speed)
    {
        for (int i = 0; i < speedLimitTimeMissions.Count; i++)
        {
            speedLimitTimeMissions[i].RecordProgress(speed);
        }
    }

    /// <summary>
    /// Routes a trigger hit to the one list of its kind, and trigger types without a case are
    /// ignored. Each hit adds 1 to every mission of that kind.
    /// </summary>
    void UpdateTriggerMissions(MissionTriggerType triggerType)
    {
        switch (triggerType)
        {
            case MissionTriggerType.TRUCK_RAMP:
                UpdateJumpTruckMissions();
                break;
            case MissionTriggerType.DOUGNUT:
                UpdateJumpDoughnutMissions();
                break;
            case MissionTriggerType.TUBE_PLATFORM:
                UpdateJumpTubePlatformMissions();
                break;
        }
    }

    void UpdateJumpTruckMissions()
    {
        for (int i = 0; i < jumpTruckMissions.Count; i++)
        {
            jumpTruckMissions[i].RecordProgress(1.0f);
        }
    }

    void UpdateJumpDoughnutMissions()
    {
        for (int i = 0; i < jumpDoughnutMissions.Count; i++)
        {
            jumpDoughnutMissions[i].RecordProgress(1.0f);
        }
    }

    void UpdateJumpTubePlatformMissions()
    {
        for (int i = 0; i < jumpTubePlatformMissions.Count; i++)
        {
            jumpTubePlatformMissions[i].RecordProgress(1.0f);
        }
    }

    /// <summary>
    /// Each completed challenge adds 1, whichever challenge it was.
    /// </summary>
    void UpdateCompleteChallengeCountMissions()
    {
        for (int i = 0; i < completeChallengeCountMissions.Count; i++)
        {
            completeChallengeCountMissions[i].RecordProgress(1.0f);
        }
    }

    /// <summary>
    /// One picked bull's-eye advances both lists: count missions by 1, and reward-count missions by
    /// the reward amount ManagerBulleye reports for the picked item's type. Example: a pick whose
    /// type is worth 50 adds 1 to a count mission and 50 to a reward mission. The reward lookup is
    /// repeated for every mission in the loop.
    /// </summary>
    void UpdateBullEyeMissions(BulleyeInfo info)
    {
        for (int i = 0; i < bullEyeCountMissions.Count; i++)
        {
            bullEyeCountMissions[i].RecordProgress(1.0f);
        }
        for (int i = 0; i < bullEyeRewardCountMissions.Count; i++)
        {
            bullEyeRewardCountMissions[i].RecordProgress(Singleton<ManagerBulleye>.instance.GetRewardByType(info.type).amount);
        }
    }

    /// <summary>
    /// Only the sign of the value matters. Each MissionBurnoutTimeAtOnce adds one
    /// Time.fixedDeltaTime per positive call and restarts its streak on zero or less, so the streak
    /// length equals consecutive positive calls times the fixed step.
    /// </summary>
    public void UpdateBurnotTimeAtOnceMissions(float burnout)
    {
        for (int i = 0; i < burnoutTimeAtOnceMissions.Count; i++)
        {
            burnoutTimeAtOnceMissions[i].RecordProgress(burnout);
        }
    }
    #endregion
}
