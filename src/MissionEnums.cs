/// <summary>
/// State of a mission in its slot: no mission yet, running, waiting for the next one after a
/// claim, skip or time-out, or finished and waiting to be claimed.
/// </summary>
public enum MissionState
{
    UNASSIGNED,
    IN_PROGRESS,
    WAITING,
    COMPLETED
}

/// <summary>
/// What a mission asks for; each value has its own Mission subclass.
/// </summary>
public enum MissionType
{
    DRIVEN_DISTANCE,
    DRIFT_DISTANCE,
    JUMP_TIME,
    JUMP_TIME_AT_ONCE,
    PHOTO_COUNTER,
    CUSTOMIZE_CAR,
    DESTROY_BREAKABLES,
    JUMP_COUNT,
    SPEED_LIMIT_TIME,
    SCRATCH_COUNT,
    JUMP_TRUCK,
    JUMP_DOUGHNUT,
    JUMP_TUBE_PLATFORM,
    COMPLETE_CHALLENGE_COUNT,
    BULLEYE_COUNT,
    BULLEYE_REWARD_COUNT,
    BURNOUT_TIME_AT_ONCE,
    REPAIR_CAR
}

/// <summary>
/// Jump zones in the world that a mission can ask to jump from.
/// </summary>
public enum MissionTriggerType
{
    TRUCK_RAMP,
    DOUGNUT,
    TUBE_PLATFORM
}

/// <summary>
/// Kinds of breakable props; a DESTROY_BREAKABLES mission keeps its kind's number in
/// auxiliarValue.
/// </summary>
public enum MissionBreakableType
{
    ADSIGN = 0,
    FENCE = 1,
    NEWS = 2,
    STREETLAMP = 3,
    BUS_STOP = 4
}
