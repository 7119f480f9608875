/*
 * Routes stunt events to mission progress while the game is in free mode. Start hooks into
 * Scene2GameLogic's mode events: the component re-enables itself and re-runs Initialize when free
 * mode is entered, and disables itself when challenge mode is entered. OnDestroy removes those
 * handlers. RegisterStun, RecordStun and breakable-object hits all forward amounts to the
 * MissionRecorder. RegisterStun and RecordStun do nothing without internet or while the shared
 * challengeUnderway flag is set, and hits are also ignored without internet.
 */
using UnityEngine;

// Encargada de leer los diferentes eventos Stuckage ocurridos en el Modo libre y dirigirlo a la GUI y a los diferentes handlers.
public class StuntReaderFreeMode : StuntReader
{
    private void OnEnable()
    {
        // Subscribed and removed with enable state, so breakable hits only count while this
        // component is enabled.
        AIMStuntDetect.OnBreakableObjectHit += OnBreakableObjectHit;
    }

    private void OnDisable()
    {
        AIMStuntDetect.OnBreakableObjectHit -= OnBreakableObjectHit;
    }

    private void OnDestroy()
    {
        Scene2GameLogic.OnChallengeModeEnter -= Deactivate;
        Scene2GameLogic.OnFreeModeEnter -= Activate;
    }

    void Activate()
    {
        enabled = true;
        Initialize();
    }

    void Deactivate()
    {
        enabled = false;
    }

    void Start()
    {
        // Mode handlers live in Start and OnDestroy rather than OnEnable and OnDisable, because
        // Deactivate disables the component and Activate must still be able to re-enable it.
        Scene2GameLogic.OnChallengeModeEnter += Deactivate;
        Scene2GameLogic.OnFreeModeEnter += Activate;

        Initialize();
    }

    void Update()
    {
        // challengeUnderway is static and shared by every reader, so starting any reader's
        // challenge disables this one on its next frame.
        if (challengeUnderway)
            enabled = false;
    }

    public override void RegisterStun(StunType stun, float quantity)
    {
        if (!Singleton<ManagerTime>.instance.isInternetAvailable)
            return;

        float periodic = 0;
        if (!challengeUnderway)
        {
            switch (stun) 
            {
                case StunType.Drift:
                    break;
                case StunType.Air:
    				// A single air stunt feeds the same quantity to three jump trackers.
    				missionRecorder.UpdateJumpTimeAtOnce (quantity);
					missionRecorder.UpdateJumpTimeMissions (quantity);
					missionRecorder.UpdateJumpCounter (quantity);
                    break;
				case StunType.Speeding:
						periodic = Mathf.Round(quantity);
					break;
				case StunType.Scratch:
						missionRecorder.UpdateScratchCountMissions (quantity);
                    break;
				case StunType.Destroy:
                    break;
				case StunType.Drive:
                    break;
                case StunType.Burnout:
                    break;
            }         
        }
    }

    public override void RecordStun(StunType stun, float quantity)
    {
        if (!Singleton<ManagerTime>.instance.isInternetAvailable)
            return;

        if (!challengeUnderway)
        {
            switch (stun) 
            {
                case StunType.Drift:
                    missionRecorder.UpdateDriftDistanceMissions(quantity);
                    break;
                case StunType.Air:
                    break;
                case StunType.Speeding:
                    if (missionRecorder)
                        missionRecorder.UpdateSpeedLimitTimeMissions(quantity);
                    break;
                case StunType.Scratch:
                    break;
                case StunType.Destroy:
                    break;
                case StunType.Drive:
                    missionRecorder.UpdateDriveDistanceMissions(quantity);
                    break;
                case StunType.Burnout:
                    if (missionRecorder)
                        missionRecorder.UpdateBurnotTimeAtOnceMissions(quantity);
                    break;
            }
        }      
    }
    
    public void OnBreakableObjectHit(BreakablePropValue breakableInfo)
    {
        if (!Singleton<ManagerTime>.instance.isInternetAvailable)
            return;

        // Initialize may have found no MissionRecorder; in that case the hit is logged instead of
        // counted.
        if (missionRecorder)
        {
            missionRecorder.UpdateObjectDestruction(breakableInfo.breakablePropType);
        }
        else
        {
            Logger.LogError("no se ha inicializado MissionRecorder en StuntReaderFreeMode");
        }
    }
}
