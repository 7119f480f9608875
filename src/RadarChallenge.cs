/*
 * Runs a timed run in which the car must pass a chain of radar points in list order.
 * InitializeChallenge builds the GUI, shows only the first point and locks the car, and
 * StartChallenge starts the countdown and releases it. Each static pass event is checked against
 * the head of a working copy of the list; a match records a checkpoint with its split time and
 * speed, then shows the next point. Reaching the point flagged finalRadar scores the run, while
 * the countdown ending first pads the missing checkpoints and shows a failed result.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarChallenge : Challenge {
	public StuntReaderRadar stuntReader;
	public GameObject radarChallengeGUI;
	public GUI_ChallengeController guiChallengeController;
	public List<RadarPointRadarChallenge> radarPoints;
	/// <summary>
	/// Working copy of radarPoints: passed points are removed so index 0 is the next expected
	/// point, while radarPoints keeps the full count.
	/// </summary>
	private List<RadarPointRadarChallenge> radarPointsAux;
	public RadarChallengeInfo challengeInfo;
	public ScoreRadarChallengeInfo challengeScore;
	
	/// <summary>
	/// Its count divides the speed sum on a finished run.
	/// </summary>
	private List<RadarPointRadarChallenge> passedRadarPoints = new List<RadarPointRadarChallenge>();
	private float totalTimeRegistered;
	private float totalSpeedRegistered;
	/// <summary>
	/// Starts at -1 so the first pass makes it 0; FillUpUncompletedCheckpoints keeps counting from
	/// it.
	/// </summary>
	private int lastRadarPointRegisterIndex = -1;
	
	void Start () {
		if (chronometer == null)
			chronometer = GetComponentInChildren<CountDownTimer>();
		Scene2GameLogic.instance.ChallengeModeEnter();
	}

	void OnEnable () {
		RadarPointRadarChallenge.OnRadarPointPass += OnRadarPointPass;
		CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
		OnEnableChallengue(this);
	}

	void OnDisable () {
		RadarPointRadarChallenge.OnRadarPointPass -= OnRadarPointPass;
		CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
	}

	public override void InitializeChallenge (ChallengeInfo ch_info){
		
		challengeInfo = (RadarChallengeInfo) ch_info;
		
		// The GUI comes first because the arrow and chronometer.Initialize below need
		// guiChallengeController. Reparenting keeps the world transform, so scale and position are
		// reset under the first UIRoot.
		GameObject gui = Instantiate (radarChallengeGUI);
		gui.transform.parent = UIRoot.list[0].transform;
		gui.transform.localScale = Vector3.one;
		gui.transform.localPosition = Vector3.zero;
			
		guiChallengeController = gui.GetComponent<GUI_ChallengeController>();
		if (guiChallengeController != null){
			guiChallengeController.InitializeGui(challengeInfo);
			guiChallengeController.SetChallengeRadar(this);
		}
		
		radarPointsAux = new List<RadarPointRadarChallenge>();
		
		radarPointsAux.AddRange(radarPoints);
		
		foreach (RadarPointRadarChallenge rpr in radarPointsAux){
			rpr.HideRadarPoint();
		}
		
		// Needs at least one radar point, since index 0 throws on an empty list.
		radarPointsAux[0].ActivateRadarPoint();
		
		guiChallengeController.guiChallengeRadar.SetNextWayPointForArrow(radarPointsAux[0].transform);
		
		if (chronometer == null)
			chronometer = GetComponentInChildren<CountDownTimer>();
		
		base.InitializeChallenge(challengeInfo);
		
		chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);
		
		// The car stays braked with mobile input off until StartChallenge calls
		// PrepareCarForChallenge.
		RepositionAndLockCar();
		
	}
	
	public override void RetryChallenge(bool isFinished){
		// Only an unfinished run sends a RETRY end event.
		if(!isFinished)
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.RETRY, challengeInfo.completed, challengeInfo.scoreInfo.averageSpeed, challengeInfo.configurationInfo.minimunAverageSpeed);
		base.RetryChallenge(isFinished);
	}
	
	public void StartChallenge(){
		if (stuntReader != null)
			stuntReader.StartChallenge();
		if (chronometer != null)
			chronometer.StartCountDown(challengeInfo.configurationInfo.timeLimit);
		PrepareCarForChallenge();
		Singleton<ManagerAnalitycs>.instance.ChallengeStart(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey), ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType), challengeInfo.slotsThimblerig.prize1.id, challengeInfo.slotsThimblerig.prize1.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType), challengeInfo.slotsThimblerig.prize2.id, challengeInfo.slotsThimblerig.prize2.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType), challengeInfo.slotsThimblerig.prize3.id, challengeInfo.slotsThimblerig.prize3.amount);
	}
	
	private void OnRadarPointPass(RadarPointRadarChallenge radarpoint){
		// Only the head of the pending list counts and any other point is ignored, so points must
		// be passed in list order.
		if (radarPointsAux[0].Equals(radarpoint)){
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.positiveClic);
			lastRadarPointRegisterIndex++;
			radarPointsAux.Remove(radarpoint);
			passedRadarPoints.Add(radarpoint);
			radarpoint.HideRadarPoint();
			RadarCheckpointValue ch = new RadarCheckpointValue();
			ch.radarCheckpointname = string.Empty + radarpoint.info.radarPointOrder;
			// Split time is elapsed time minus earlier splits. Example: timeLimit 60 and 45
			// remaining at the first point give 15; 30 remaining at the second give 60 - 30 - 15 =
			// 15.
			ch.partialtime = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime() - totalTimeRegistered;
			ch.speedMark = radarpoint.speedMark;
			challengeScore.checkpoints.Add(ch);
			totalTimeRegistered += ch.partialtime;
			totalSpeedRegistered += ch.speedMark;
			// A non-final point must not be last in the list, or the index on the emptied list
			// throws.
			if (!radarpoint.info.finalRadar){
				radarPointsAux[0].ActivateRadarPoint();
				guiChallengeController.guiChallengeRadar.SetNextWayPointForArrow(radarPointsAux[0].transform);
			}else{
				
				// Read before UpdateScore, so the flag reflects completion on an earlier attempt,
				// not this one.
				if(!challengeInfo.scoreInfo.completed){
					Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
				}else{
					Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
				}
				Debug.Log("final radar");
				chronometer.PauseCountDown();
				challengeScore.time = challengeInfo.configurationInfo.timeLimit - chronometer.GetRemainingTime();
				// Averages passed points only; the final point is already counted, so the divisor
				// is at least 1.
				challengeScore.averageSpeed = (totalSpeedRegistered/(passedRadarPoints.Count));
				challengeScore.completed = challengeInfo.CheckComplete(challengeScore);
				challengeInfo.UpdateScore(challengeScore);
				if (challengeScore.completed){
					guiChallengeController.guiChallengeRadar.ShowResultPanel(challengeScore, true);
				}else{
					guiChallengeController.guiChallengeRadar.ShowResultPanel(challengeScore, false);
				}
				OnCompleteChallenge(challengeScore.completed);
			}
			
			// Runs for every accepted point, final included, with the 1-based position of the
			// entry just added.
			guiChallengeController.guiChallengeRadar.InsertEntryTime(challengeScore.checkpoints.Count, ch.speedMark);
		}
	}
	
	/// <summary>
	/// Before any pass this is 0/0, which gives NaN in float arithmetic.
	/// </summary>
	public float CalculateAverageSpeed(){
		return totalSpeedRegistered/(passedRadarPoints.Count);
	}
	
	private void OnCronometerCountDownEnd(CountDownTimer timer){
		// The run fails with the full time, and the speed sum is divided by all configured points,
		// so missed points count as 0. Example: speeds 20 and 30 with four points give 12.5.
		// Neither UpdateScore nor OnCompleteChallenge is called here.
		challengeScore.time = challengeInfo.configurationInfo.timeLimit;
		challengeScore.completed = false;
		challengeScore.averageSpeed = (totalSpeedRegistered/(radarPoints.Count));
		FillUpUncompletedCheckpoints();
		HideAllRadarPoints();
		guiChallengeController.guiChallengeRadar.ShowResultPanel(challengeScore, false);
	}
	
	/// <summary>
	/// Only pending points are hidden; passed ones were hidden when passed.
	/// </summary>
	public void HideAllRadarPoints(){
		foreach (RadarPointRadarChallenge rp in radarPointsAux){
			rp.HideRadarPoint();
		}
	}
	
	private void FillUpUncompletedCheckpoints(){
		// Adds one zero-speed entry per pending point, named by the continued counter. Example:
		// after two passes the counter is 1; with three left, the names are 3, 4 and 5.
		for (int i = radarPointsAux.Count, j = 0; j < i; j++){
			lastRadarPointRegisterIndex++;
			RadarCheckpointValue ch = new RadarCheckpointValue();
			ch.radarCheckpointname = string.Empty + (lastRadarPointRegisterIndex + 1);
			ch.speedMark = 0f;
			challengeScore.checkpoints.Add(ch);
		}
	}
	
	/// <summary>
	/// Moves the car to the exit point before the base exit; the QUIT event is sent only when
	/// asked.
	/// </summary>
	public override void ExitChallenge(bool mustSendQuitAnalitics){
		if (stuntReader != null)
			stuntReader.StopChallenge();
		Scene2GameLogic.instance.FreeModeEnter();
		RepositionCarOnExitPoint();
		if(mustSendQuitAnalitics)
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.averageSpeed, challengeInfo.configurationInfo.minimunAverageSpeed);
		base.ExitChallenge(mustSendQuitAnalitics);
	}

	/// <summary>
	/// Always sends the QUIT event and does not reposition the car here.
	/// </summary>
	public override void ExitChallengeToGarage(){
		if (stuntReader != null)
			stuntReader.StopChallenge();
		Scene2GameLogic.instance.FreeModeEnter();
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.averageSpeed, challengeInfo.configurationInfo.minimunAverageSpeed);
		base.ExitChallengeToGarage();
	}

	/// <summary>
	/// Engages the e-brake and disables mobile input before base repositioning;
	/// PrepareCarForChallenge undoes both.
	/// </summary>
	public override void RepositionAndLockCar(){
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.ebrakeInput = 1;
		Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = false;
		base.RepositionAndLockCar();
	}

	public override void RepositionCarOnExitPoint(){
		base.RepositionCarOnExitPoint();
	}

	public override void PrepareCarForChallenge(){
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.vehicleParentReference.SetEbrake(0f);
		Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponent<VehicleAxesMobileInput>().enabled = true;
		base.PrepareCarForChallenge();
	}
}
