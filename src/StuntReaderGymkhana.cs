/*
 * Scores stunts as combos during a gymkhana challenge. RegisterStun only sends rounded live values
 * to the GUI. RecordStun adds drift points (quantity×5) and air points (quantity×250) to
 * partialPoints, restarts the cool-down and marks a combo as active. FixedUpdate closes a combo
 * after 4 seconds without a recorded stunt, adding partialPoints times the multiplier to
 * totalPoints and resetting the multiplier to 1. Initialize must run before the challenge so the
 * GUI panel and stunt detector are wired, and Update pushes the scores to the GUI every frame
 * while a challenge is underway.
 */
using UnityEngine;

// Encargada de leer los diferentes eventos Stuckage ocurridos en la Ginkana y dirigirlo a la GUI y a los diferentes handlers.
// Los eventos los pasa un script común entre todos los StuntReader (AIMStuntDetect.cs)
public class StuntReaderGymkhana : StuntReader 
{
    public GUI_ChallengeGymkana guiChallangeGymkana;
    GymkhanaChallenge gymkhanaChallenge;

    //Variables de tiempo
    [Header("Cool Down Timer")]
    float coolDownTimeCounter;
    bool stuntComboInProgress;

    //Variables de puntuación
    [Header("Points Counter")]
    public ScoreGymkhanaChallengeInfo challengeScore;
    
    /// <summary>
    /// A default configuration that Initialize replaces.
    /// </summary>
    GymkanaChallengeConfiguration challengeConfiguration = new GymkanaChallengeConfiguration();

    private float multiplierIncrementTimeCounter = 0;
    private bool multiplierTimeActive = false;

    public void Initialize(GymkanaChallengeConfiguration config, GUI_ChallengeController challengeGui, GymkhanaChallenge gymkhanaChallenge)
    {
        guiChallangeGymkana = challengeGui.guiChallengeGymkana;
        challengeConfiguration = config;
        this.gymkhanaChallenge = gymkhanaChallenge;
        // Starting at 1 keeps partial points unchanged when a combo ends before any increase.
        challengeScore.multiplier = 1;

        aimStuntDetect = FindObjectOfType<AIMStuntDetect>();
        aimStuntDetect.SetStuntReader(this);
    }

	void Update(){
		if(challengeUnderway){
			//SIEMPRE ACTUALIZA LA INFO DE LOS SCORES
			guiChallangeGymkana.UpdateScores(challengeScore.totalPoints, challengeScore.partialPoints, challengeScore.multiplier);
		}
	}

    public override void StartChallenge()
    {
        challengeUnderway = true;
    }

    public override void StopChallenge()
    {
        challengeUnderway = false;
    }

    public ScoreGymkhanaChallengeInfo GetPoints()
    {
        // Folds the current partial points into the total without clearing them: partial 200,
        // multiplier 2 and total 1000 give 1400, and a second call adds another 400.
        challengeScore.totalPoints += challengeScore.partialPoints * challengeScore.multiplier;
        return challengeScore;
    }

    /// <summary>
    /// Clears every score field; the multiplier defaults to 1 unless another value is passed.
    /// </summary>
    public void ResetAllPoints(int multiplier = 1)
    {
        challengeScore.totalPoints = 0;
        challengeScore.jumpScore = 0;
        challengeScore.driftScore = 0;
        challengeScore.barrelRollScore = 0;
        challengeScore.completed = false;
        challengeScore.destroyScore = 0;
        challengeScore.multiplier = multiplier;
        challengeScore.partialPoints = 0;
        challengeScore.scratchScore = 0;
        challengeScore.speedScore = 0;
    }

    public override void RegisterStun(StunType stun, float quantity)
    {
        float periodic = 0;
        if (challengeUnderway)
        {
            switch (stun) 
            {
                case StunType.Drift:
                    // A drift quantity of 12.34 gives 61.7, rounded to 62.
                    periodic = Mathf.Round(quantity * 5);
                    guiChallangeGymkana.RegisterDriftScore(periodic);
                    break;
                case StunType.Air:
                    periodic = Mathf.Round(quantity * 250);
                    guiChallangeGymkana.RegisterJumpScore(periodic);
                    break;
                case StunType.Speeding:
                    break;
                case StunType.Scratch:
                    break;
                case StunType.Destroy:
                    break;
                case StunType.BarrelRoll:
                    break;
            }  
            
        }
    }

    public override void RecordStun(StunType stun, float quantity)
    {
        float points = 0;
        if (challengeUnderway)
        {
            switch (stun) 
            {
                case StunType.Drift:
                    points = Mathf.Round(quantity * 5);
                    challengeScore.partialPoints += points;
                    challengeScore.driftScore += points;
                    guiChallangeGymkana.UpdateDriftScore(points);
                    break;
                case StunType.Air:
                    points = Mathf.Round(quantity * 250);
                    challengeScore.partialPoints += points;
                    challengeScore.jumpScore += points;
                    guiChallangeGymkana.UpdateJumpScore(points);
                    break;
                case StunType.Scratch:
                    break;
                case StunType.Destroy:                
                    break;
                case StunType.BarrelRoll:
                    break;
                // Unlisted types such as Speeding return early and leave the combo timer
                // untouched. Scratch, Destroy and BarrelRoll add no points but still restart the
                // cool-down and keep a combo alive.
                default:
                    return;
            }  
            ResetCoolDownTimer();
            ComboIsActive();
        }      
    }

    void FixedUpdate()
    {
        if (stuntComboInProgress && challengeUnderway)
        {
            coolDownTimeCounter += Time.fixedDeltaTime;
            // Counted in fixed steps; at 0.02 s per step this takes 200 steps with no recorded
            // stunt.
            if (coolDownTimeCounter >= 4f)
            {
                EndPointsCombo();
                ResetCoolDownTimer();
            }

            // The flag is cleared after one step, so the counter gains one fixedDeltaTime only on
            // a fixed step that follows a RecordStun. At 0.02 s steps, 150 such steps raise the
            // multiplier by one.
            if (multiplierTimeActive)
            {
                multiplierIncrementTimeCounter += Time.fixedDeltaTime;
                if (multiplierIncrementTimeCounter >= 3f)
                {
                    // The multiplier is capped at 10, and the counter is only reset when an
                    // increase happens, so at the cap it stays at or above 3.
                    if (challengeScore.multiplier < 10f)
                    {
                        challengeScore.multiplier++;
                        multiplierIncrementTimeCounter = 0;
                    }
                }
                multiplierTimeActive = false;
            }
        }
    }
    
    void ResetCoolDownTimer()
    { 
        coolDownTimeCounter = 0;
    }

    void EndPointsCombo()
    {
        // Ending the combo also means FixedUpdate stops counting until the next RecordStun.
        stuntComboInProgress = false;

        //Sumamos los puntos con multiplicador
        challengeScore.totalPoints += challengeScore.partialPoints * challengeScore.multiplier;
        challengeScore.multiplier = 1;
        challengeScore.partialPoints = 0;
    }

    void ComboIsActive()
    {
        stuntComboInProgress = true;
        multiplierTimeActive = true;
    }
}
