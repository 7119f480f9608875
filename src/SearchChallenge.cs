/*
 * Runs a timed search challenge scored by hits and traps. InitializeChallenge builds the GUI,
 * gives the stunt reader this challenge and locks the car, and StartChallenge starts the countdown
 * and releases it. UpdateScoreHit and UpdateScoreTrap change the running score and the GUI
 * counter. The result is decided only when the countdown ends, by the challenge info's completion
 * check.
 */
using UnityEngine;

public class SearchChallenge : Challenge {
	public StuntReaderSearch stuntReader;
	public GameObject searchChallengeGUI;
	public GUI_ChallengeController guiChallengeController;
	public SearchChallengeInfo challengeInfo;
	public ScoreSearchChallengeInfo challengeScore;
	
	[Header("Challenge Configuration")]
	public SearchChallengeConfiguration challengeConfiguration;
	
	void Start () {
		if (chronometer == null)
			chronometer = GetComponentInChildren<CountDownTimer>();
		Scene2GameLogic.instance.ChallengeModeEnter();
	}

	void OnEnable () {
		CountDownTimer.OnCronometerCountDownEnd += OnCronometerCountDownEnd;
		OnEnableChallengue(this);
	}

	void OnDisable () {
		CountDownTimer.OnCronometerCountDownEnd -= OnCronometerCountDownEnd;
	}
	
	/// <summary>
	/// Starts stunt tracking and the countdown, releases the car, then sends the start event with
	/// the three thimblerig prizes.
	/// </summary>
	public void StartChallenge(){
		if (stuntReader != null)
			stuntReader.StartChallenge();
		if (chronometer != null)
			chronometer.StartCountDown(challengeInfo.configurationInfo.timeLimit);
		PrepareCarForChallenge();
		Singleton<ManagerAnalitycs>.instance.ChallengeStart(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Singleton<ManagerChallengeChronometer>.instance.GetCarRequirement(challengeInfo.playerPrefsKey), ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize1.currencyType), challengeInfo.slotsThimblerig.prize1.id, challengeInfo.slotsThimblerig.prize1.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize2.currencyType), challengeInfo.slotsThimblerig.prize2.id, challengeInfo.slotsThimblerig.prize2.amount, ManagerAnalitycs.typeByCurrency(challengeInfo.slotsThimblerig.prize3.currencyType), challengeInfo.slotsThimblerig.prize3.id, challengeInfo.slotsThimblerig.prize3.amount);
	}
	
	public override void InitializeChallenge (ChallengeInfo ch_info){

		challengeInfo = (SearchChallengeInfo) ch_info;
		
		// Reparenting keeps the world transform, so scale and position are reset under the first
		// UIRoot.
		GameObject gui = Instantiate (searchChallengeGUI);
		gui.transform.parent = UIRoot.list[0].transform;
		gui.transform.localScale = Vector3.one;
		gui.transform.localPosition = Vector3.zero;
			
		guiChallengeController = gui.GetComponent<GUI_ChallengeController>();
		
		if (guiChallengeController != null){
			guiChallengeController.InitializeGui(challengeInfo);
			guiChallengeController.SetChallengeSearch(this);
		}
		
		if (chronometer == null)
			chronometer = GetComponentInChildren<CountDownTimer>();
		
		// The stunt reader receives this challenge before base initialization and the timer.
		if (stuntReader != null){
			stuntReader.Initialize(this);
		}
		
		base.InitializeChallenge(challengeInfo);
		
		// Needs guiChallengeController from above; the car stays locked until StartChallenge.
		chronometer.Initialize(challengeInfo.configurationInfo.timeLimit, guiChallengeController);
		
		RepositionAndLockCar();
	}
	
	public override void RetryChallenge(bool isFinished){
		// An unfinished run reports RETRY with its points against minimunPoints.
		if(!isFinished)
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.RETRY, challengeInfo.completed, challengeInfo.scoreInfo.points, challengeInfo.configurationInfo.minimunPoints);
		base.RetryChallenge(isFinished);
	}
	
	private void OnCronometerCountDownEnd(CountDownTimer timer){
		// Completion is judged only here, when time runs out. UpdateScore runs in both branches,
		// and the reward flag is set only on success, from the completion state stored before this
		// UpdateScore.
		bool gameComplete = challengeInfo.CheckComplete(challengeScore);
		if (gameComplete){
			if(!challengeInfo.scoreInfo.completed){
				Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = false;
			}else{
				Singleton<ManagerPlayerProgress>.instance.ReduceRewardForChallenge = true;
			}
			challengeInfo.UpdateScore(challengeScore);
			guiChallengeController.guiChallengeSearch.ShowResultPanel(challengeScore, true);
		}else{
			challengeInfo.UpdateScore(challengeScore);
			guiChallengeController.guiChallengeSearch.ShowResultPanel(challengeScore, false);
		}
		OnCompleteChallenge(gameComplete);
	}
	
	/// <summary>
	/// Counts one positive hit and adds its points to both the positive and the total score, then
	/// shows the change in the GUI.
	/// </summary>
	public void UpdateScoreHit(float hit){
		// pointsPerHit is 1, so the value passes unchanged.
		float points = hit * SearchChallengeConfiguration.pointsPerHit;
		challengeScore.positiveHits++;
		challengeScore.positivePoints += points;
		challengeScore.points += points;
		guiChallengeController.guiChallengeSearch.UpdateDestructionScore(points);
	}
	
	public void UpdateScoreTrap(float hit){
		// pointsLostPerTrap is 1, so points equals hit and is added unchanged; only a negative hit
		// lowers the total. The clamp keeps points at 0 or more, but negativePoints and the GUI
		// still get the full value. Example: points 3 with hit -5 give -2, stored as 0.
		float points = hit * SearchChallengeConfiguration.pointsLostPerTrap;
		challengeScore.negativeHits++;
		challengeScore.negativePoints += points;
		challengeScore.points += points;
		if (challengeScore.points < 0)
			challengeScore.points = 0;
		guiChallengeController.guiChallengeSearch.UpdateDestructionScore(points);	
	}
	
	/// <summary>
	/// Moves the car to the exit point before returning to free mode; QUIT analytics are sent only
	/// when asked.
	/// </summary>
	public override void ExitChallenge(bool mustSendQuitAnalitics){
		if (stuntReader != null)
			stuntReader.StopChallenge();
		RepositionCarOnExitPoint();
		Scene2GameLogic.instance.FreeModeEnter();
		if(mustSendQuitAnalitics)
			Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.points, challengeInfo.configurationInfo.minimunPoints);
		base.ExitChallenge(mustSendQuitAnalitics);
	}

	/// <summary>
	/// Always sends QUIT analytics and does not reposition the car here.
	/// </summary>
	public override void ExitChallengeToGarage(){
		if (stuntReader != null)
			stuntReader.StopChallenge();
		Scene2GameLogic.instance.FreeModeEnter();
		Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challengeInfo.challengeType, challengeInfo.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.QUIT, challengeInfo.completed, challengeInfo.scoreInfo.points, challengeInfo.configurationInfo.minimunPoints);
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
