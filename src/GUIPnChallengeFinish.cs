/*
 * Fills the end-of-challenge panel for gymkhana, search, radar and sprint runs, with a completed
 * and a failed overload per type taking the new run's score and the best score. Each overload
 * casts ChallengeEntryPointController.instance.challengeInfo to its type, writes the score, best,
 * target, icon and name labels, and sends a ChallengeEnd analytics event; only the completed ones
 * also log and report the new score to ManagerChallenge. Radar and sprint overloads clone one grid
 * row per checkpoint. Enabling the panel pauses the game, plays a win or lose clip and tracks the
 * ticket balance for the retry buttons until disabled.
 */
using UnityEngine;
using System.Collections;

public class GUIPnChallengeFinish : MonoBehaviour
{
  /// <summary>
  /// Receives ExitChallenge(false) from the exit coroutine and RetryChallenge(true) from the retry
  /// purchase callback.
  /// </summary>
  public Gui_Challenge guiChallenge;
  /// <summary>
  /// Only its guiControllerGame is used, to hand over the empty pause and back-pause handlers when
  /// the panel is enabled.
  /// </summary>
  public GUI_ChallengeController guiChallengeController;
  /// <summary>
  /// Read in OnEnable to choose the win or lose clip, so it has to be set before the panel is
  /// activated.
  /// </summary>
  public bool isPnWin;

  public UILabel lbScore;
  /// <summary>
  /// wdRetryOn and wdRetryOff are toggled by UpdateRetryStatus from the ticket balance: with 0
  /// tickets only wdRetryOff shows, with 1 or more only wdRetryOn.
  /// </summary>
  public UIWidget wdRetryOn;
  public UIWidget wdRetryOff;
  /// <summary>
  /// Shows the best result in the same form as lbScore: points, speed or race time depending on the
  /// overload.
  /// </summary>
  public UILabel lbMaxScore;
  /// <summary>
  /// Holds the goal for the run: minimum points for gymkhana and search, minimum average speed for
  /// radar, time limit for sprint.
  /// </summary>
  public UILabel lbTargetScore;
  /// <summary>
  /// Gets its text from GUIUtils.GetChallengeIconFromChallengeType, so the icon is drawn as label
  /// text.
  /// </summary>
  public UILabel icChallenge;
  /// <summary>
  /// Set to the localized "events_score_best" or "events_best_time" text by every overload except
  /// the completed gymkhana one, which leaves its current text.
  /// </summary>
  public UILabel lbMaxScoreTitle;

  /// <summary>
  /// Filled as the localized challenge-type name, " - ", then the localized challengeAuxName.
  /// </summary>
  public UILabel lbChallengeName;


  #region RadarStuff
  /// <summary>
  /// Parent grid for radar rows and the prefab that InsertRadarEntry clones once per checkpoint.
  /// </summary>
  [Header("wdRadarScores")]
  public UIGrid wdScoreGridRadar;
  public GameObject partialSpeedEntry;

  #endregion

  #region sprintstuff

  /// <summary>
  /// Parent grid and row prefab for sprint checkpoint times, used by InsertSprintEntry.
  /// </summary>
  [Header("wdSprintScores")]
  public UIGrid wdScoreGridSprint;
  public GameObject partialTimeEntry;

  #endregion

  #region crashablesStuff

  /// <summary>
  /// Search results; the target and trap hit counts are written with plain ToString, without group
  /// separators.
  /// </summary>
  [Header("wdCrashablesScores")]
  public UIWidget wdSearchScores;
  public UILabel lbTargets;
  public UILabel lbTraps;

  #endregion

  #region gymkhana fields

  /// <summary>
  /// One widget per gymkhana skill; each needs a GUIWdGymkhanaPartialResult component, fetched with
  /// GetComponent when scores are set.
  /// </summary>
  [Header("wdGymkanaScores")]
  public UIWidget wdGymkanaScores;
  public UIWidget wdSpeed;
  public UIWidget wdDrift;
  public UIWidget wdJump;
  public UIWidget wdScratch;
  public UIWidget wdDestruction;
  public UIWidget wdSpin;

  #endregion


  /// <summary>
  /// Shows a successful gymkhana run: all six skill widgets get their values, then any skill
  /// scoring zero or below is hidden, so a run with only drift and jump points lists just those
  /// two.
  /// </summary>
  public void SetValuesForChallengeCompleted(ScoreGymkhanaChallengeInfo newscore, ScoreGymkhanaChallengeInfo bestScore)
  {
      // Turns on the gymkhana block of the panel, which also holds the search, radar and sprint
      // blocks.
      NGUITools.SetActive(wdGymkanaScores.gameObject, true );

      wdSpeed.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.speedScore);
      wdDrift.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.driftScore);
      wdJump.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.jumpScore);
      wdScratch.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.scratchScore);
      wdDestruction.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.destroyScore);
      wdSpin.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.barrelRollScore);

      // Hiding comes after SetSkillValue, so a hidden widget still holds the value just given to
      // it.
      if(newscore.speedScore <= 0)
          wdSpeed.gameObject.SetActive(false);
      if(newscore.driftScore <= 0)
          wdDrift.gameObject.SetActive(false);
      if(newscore.jumpScore <= 0)
          wdJump.gameObject.SetActive(false);
      if(newscore.scratchScore <= 0)
          wdScratch.gameObject.SetActive(false);
      if(newscore.destroyScore <= 0)
          wdDestruction.gameObject.SetActive(false);
      if(newscore.barrelRollScore <= 0)
          wdSpin.gameObject.SetActive(false);

      // The explicit cast throws InvalidCastException if the running challenge is not a
      // GymkhanaChallengeInfo, so callers must pick the overload that matches the current
      // challenge.
      GymkhanaChallengeInfo challenge = (GymkhanaChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;
      // "N0" formats a whole number with group separators from the culture in GUIUtils.ci; under
      // an en-US culture 12345 becomes "12,345".
      lbScore.text = newscore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScore.text = bestScore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Gymkhana);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Gymkhana))
          + " - " + Localization.Get(challenge.challengeAuxName);

      lbTargetScore.text = challenge.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

      // Analytics takes the score and completion flag stored on the challenge info
      // (challenge.scoreInfo, challenge.completed), not the newscore argument, so it sends
      // whatever those fields hold at this moment.
      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challenge.challengeType,
                                                            challenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
                                                            challenge.completed, challenge.scoreInfo.totalPoints, challenge.configurationInfo.minimunPoints);

      Logger.Log("CHALLENGE", "Gymkhana newscore: " + newscore.totalPoints + ", bestScore: " + bestScore.totalPoints);
      Logger.Log("CHALLENGE", "Updating score");
      // The points go through convertToNumericFormat with 0 as its second argument before being
      // reported.
      Singleton<ManagerChallenge>.instance.ReportScore(challenge, SocialHelper.convertToNumericFormat(newscore.totalPoints, 0));
  }

	/// <summary>
	/// Same display as the completed gymkhana overload, but it also sets the best-score title, ends
	/// analytics with FAIL and neither logs nor reports a score.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreGymkhanaChallengeInfo newscore, ScoreGymkhanaChallengeInfo bestScore)
  {
      NGUITools.SetActive(wdGymkanaScores.gameObject, true );

      wdSpeed.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.speedScore);
      wdDrift.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.driftScore);
      wdJump.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.jumpScore);
      wdScratch.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.scratchScore);
      wdDestruction.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.destroyScore);
      wdSpin.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.barrelRollScore);

      if(newscore.speedScore <= 0)
          wdSpeed.gameObject.SetActive(false);
      if(newscore.driftScore <= 0)
          wdDrift.gameObject.SetActive(false);
      if(newscore.jumpScore <= 0)
          wdJump.gameObject.SetActive(false);
      if(newscore.scratchScore <= 0)
          wdScratch.gameObject.SetActive(false);
      if(newscore.destroyScore <= 0)
          wdDestruction.gameObject.SetActive(false);
      if(newscore.barrelRollScore <= 0)
          wdSpin.gameObject.SetActive(false);

      GymkhanaChallengeInfo challenge = (GymkhanaChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;
      lbScore.text = newscore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScore.text = bestScore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScoreTitle.text = Localization.Get("events_score_best"); ;
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Gymkhana);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Gymkhana))
          + " - " + Localization.Get(challenge.challengeAuxName);

      lbTargetScore.text = challenge.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challenge.challengeType,
                                                            challenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
                                                            challenge.completed, challenge.scoreInfo.totalPoints, challenge.configurationInfo.minimunPoints);
  }

	/// <summary>
	/// Shows a successful search run: target and trap hit counts, points, best points and the
	/// minimum point goal, then SUCESS analytics and a report of newscore.points.
	/// </summary>
	public void SetValuesForChallengeCompleted(ScoreSearchChallengeInfo newscore, ScoreSearchChallengeInfo bestScore)
  {
      // The cast comes before any label is written, so a mismatched challenge type throws before
      // the panel changes.
      SearchChallengeInfo searchChallenge = (SearchChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;

      NGUITools.SetActive(wdSearchScores.gameObject, true );
      lbTargets.text = newscore.positiveHits.ToString();
      lbTraps.text = newscore.negativeHits.ToString();
      lbScore.text = newscore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScore.text = bestScore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScoreTitle.text = Localization.Get("events_score_best"); ;
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Search);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Search))
          + " - " + Localization.Get(searchChallenge.challengeAuxName);

      lbTargetScore.text = searchChallenge.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, searchChallenge.challengeType,
                                                            searchChallenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
                                                            searchChallenge.completed, searchChallenge.scoreInfo.points, searchChallenge.configurationInfo.minimunPoints);

      Logger.Log("CHALLENGE", "Search newscore: " + newscore.points + ", bestScore: " + bestScore.points);
      Logger.Log("CHALLENGE", "Updating score");
      Singleton<ManagerChallenge>.instance.ReportScore(searchChallenge, SocialHelper.convertToNumericFormat(newscore.points, 0));
  }

	/// <summary>
	/// Failed search run: the same labels as the completed overload, FAIL analytics and no score
	/// report.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreSearchChallengeInfo newscore, ScoreSearchChallengeInfo bestScore)
  {
      SearchChallengeInfo searchChallenge = (SearchChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;

      NGUITools.SetActive(wdSearchScores.gameObject, true );
      lbTargets.text = newscore.positiveHits.ToString();
      lbTraps.text = newscore.negativeHits.ToString();
      lbScore.text = newscore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScore.text = bestScore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
      lbMaxScoreTitle.text = Localization.Get("events_score_best"); ;
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Search);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Search))
          + " - " + Localization.Get(searchChallenge.challengeAuxName);

      SearchChallengeInfo challenge = (SearchChallengeInfo) Singleton<ManagerScenes>.instance.challengeInfo;

      lbTargetScore.text = searchChallenge.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, searchChallenge.challengeType,
                                                            searchChallenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
                                                            searchChallenge.completed, searchChallenge.scoreInfo.points, searchChallenge.configurationInfo.minimunPoints);
  }

	/// <summary>
	/// Shows a successful radar run: one grid row per checkpoint with its speed mark, then average
	/// speeds for this run, the best run and the goal.
	/// </summary>
	public void SetValuesForChallengeCompleted(ScoreRadarChallengeInfo newscore, ScoreRadarChallengeInfo bestScore)
  {
      RadarChallengeInfo challenge = (RadarChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;

      // Rows follow the order of newscore.checkpoints; each InsertRadarEntry already repositions
      // the grid, and the call after the loop lays it out once more with all rows in place.
      foreach(RadarCheckpointValue checkpoint in newscore.checkpoints)
      {
          InsertRadarEntry(checkpoint.radarCheckpointname, checkpoint.speedMark);
      }

      wdScoreGridRadar.Reposition();

      // MSToCurrentUnits is called with true for every label, while the report step calls it with
      // false and parses that text as a float.
      lbScore.text = Converter.MSToCurrentUnits(newscore.averageSpeed, true);
      lbMaxScore.text = Converter.MSToCurrentUnits(bestScore.averageSpeed, true);
      // Radar uses the "events_best_time" title, the same key as sprint.
      lbMaxScoreTitle.text = Localization.Get("events_best_time");
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Radar);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Radar))
          + " - " + Localization.Get(challenge.challengeAuxName);

      lbTargetScore.text = Converter.MSToCurrentUnits(challenge.configurationInfo.minimunAverageSpeed, true);

      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challenge.challengeType,
                                                            challenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
                                                            challenge.completed, challenge.scoreInfo.averageSpeed, challenge.configurationInfo.minimunAverageSpeed);

      Logger.Log("CHALLENGE", "Radar newscore: " + newscore.averageSpeed + ", bestScore: " + bestScore.averageSpeed);
      Logger.Log("CHALLENGE", "Updating score");
      // The reported radar score is the converted speed rather than the raw averageSpeed, so its
      // number follows whatever units Converter is currently set to.
      float convertedScore = float.Parse(Converter.MSToCurrentUnits(newscore.averageSpeed, false));
      Singleton<ManagerChallenge>.instance.ReportScore(challenge, SocialHelper.convertToNumericFormat(convertedScore, 0));
  }

	/// <summary>
	/// Failed radar run: the same rows and labels as the completed overload, FAIL analytics and no
	/// score report.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreRadarChallengeInfo newscore, ScoreRadarChallengeInfo bestScore)
  {
        RadarChallengeInfo challenge = (RadarChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;

      foreach(RadarCheckpointValue checkpoint in newscore.checkpoints)
      {
          InsertRadarEntry(checkpoint.radarCheckpointname, checkpoint.speedMark);
      }

      wdScoreGridRadar.Reposition();

      lbScore.text = Converter.MSToCurrentUnits(newscore.averageSpeed, true);
      lbMaxScore.text = Converter.MSToCurrentUnits(bestScore.averageSpeed, true);
      lbMaxScoreTitle.text = Localization.Get("events_best_time");
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Radar);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Radar))
          + " - " + Localization.Get(challenge.challengeAuxName);

      RadarChallengeInfo chInfo = (RadarChallengeInfo) Singleton<ManagerScenes>.instance.challengeInfo;

      lbTargetScore.text = Converter.MSToCurrentUnits(challenge.configurationInfo.minimunAverageSpeed, true);

      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challenge.challengeType,
                                                            challenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
                                                            challenge.completed, challenge.scoreInfo.averageSpeed, challenge.configurationInfo.minimunAverageSpeed);
  }

  /// <summary>
  /// Clones partialSpeedEntry under wdScoreGridRadar and fills it with the checkpoint name and
  /// speed through GUIWdRadarPartialScores.
  /// </summary>
  public void InsertRadarEntry(string checkpointName, float speed)
  {
      GameObject row = Instantiate(partialSpeedEntry);

      // Assigning transform.parent keeps the clone's world position and scale, so local position
      // is reset to zero and local scale to one to seat it at the grid's scale; Reposition then
      // moves it into its slot.
      row.transform.parent = wdScoreGridRadar.transform;
      row.transform.localPosition = Vector3.zero;
      row.transform.localScale = Vector3.one;
      row.GetComponent<GUIWdRadarPartialScores>().UpdateSpeedLabel(checkpointName, speed);
      wdScoreGridRadar.Reposition();
  }

	/// <summary>
	/// Shows a successful sprint run: one row per checkpoint with its partial time, this run's and
	/// the best total time as race time, and the time limit as the target.
	/// </summary>
	public void SetValuesForChallengeCompleted(ScoreSprintChallengeInfo newscore, ScoreSprintChallengeInfo bestScore)
  {
      SprintChallengeInfo challenge = (SprintChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;

      foreach(CheckpointValue checkpoint in newscore.checkpoints)
      {
          InsertSprintEntry(checkpoint.checkpointname, checkpoint.partialtime);
      }

      wdScoreGridSprint.Reposition();

      lbScore.text = Converter.SecondsToRaceTime(newscore.time, true);
      lbMaxScore.text = Converter.SecondsToRaceTime(bestScore.time, true) ;
      lbMaxScoreTitle.text = Localization.Get("events_best_time"); ;
      icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Sprint);
      lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Sprint))
          + " - " + Localization.Get(challenge.challengeAuxName);

      // For sprint the target is configurationInfo.timeLimit, and analytics receives the run time
      // together with this limit.
      lbTargetScore.text = Converter.SecondsToRaceTime(challenge.configurationInfo.timeLimit, true);

      Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challenge.challengeType,
                                                            challenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS,
                                                            challenge.completed, challenge.scoreInfo.time, challenge.configurationInfo.timeLimit);

      Logger.Log("CHALLENGE", "Sprint newscore: " + newscore.time + ", bestScore: " + bestScore.time);
      Logger.Log("CHALLENGE", "Updating score");
      // Sprint reports its time through convertToTimeFormat instead of the numeric format used by
      // the other types.
      Singleton<ManagerChallenge>.instance.ReportScore(challenge, SocialHelper.convertToTimeFormat(newscore.time));
  }

	/// <summary>
	/// Failed sprint run: the same rows and labels as the completed overload, FAIL analytics and no
	/// score report.
	/// </summary>
	public void SetValuesForChallengeFailed(ScoreSprintChallengeInfo newscore, ScoreSprintChallengeInfo bestScore)
  {
       SprintChallengeInfo challenge = (SprintChallengeInfo) ChallengeEntryPointController.instance.challengeInfo;

       foreach(CheckpointValue checkpoint in newscore.checkpoints)
       {
           InsertSprintEntry(checkpoint.checkpointname, checkpoint.partialtime);
       }

       wdScoreGridSprint.Reposition();

       lbScore.text = Converter.SecondsToRaceTime(newscore.time, true);
       lbMaxScore.text = Converter.SecondsToRaceTime(bestScore.time, true);
       lbMaxScoreTitle.text = Localization.Get("events_best_time"); ;
       icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Sprint);
       lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Sprint))
           + " - " + Localization.Get(challenge.challengeAuxName);

       lbTargetScore.text = Converter.SecondsToRaceTime(challenge.configurationInfo.timeLimit, true);

       Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, challenge.challengeType,
                                                             challenge.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL,
                                                             challenge.completed, challenge.scoreInfo.time, challenge.configurationInfo.timeLimit);
  }

  /// <summary>
  /// Clones a sprint row the same way, with the checkpoint's partial time.
  /// </summary>
  public void InsertSprintEntry(string checkpointName, float partialTime)
  {
      GameObject row = Instantiate(partialTimeEntry);

      row.transform.parent = wdScoreGridSprint.transform;
      row.transform.localPosition = Vector3.zero;
      row.transform.localScale = Vector3.one;
      // Each sprint row needs a GUIWdSprintTrack component; its UpdateSpeedLabel receives the
      // partial time.
      row.GetComponent<GUIWdSprintTrack>().UpdateSpeedLabel(checkpointName, partialTime);
      wdScoreGridSprint.Reposition();
  }


  /// <summary>
  /// Button entry point; the exit runs 0.1 s later through the coroutine.
  /// </summary>
  public void ExitChallenge()
  {
      StartCoroutine(ExitCoroutine());
  }

  IEnumerator ExitCoroutine()
  {
      // WaitForSecondsRealtime counts unscaled time, so the delay still elapses while
      // Time.timeScale is zero.
      yield return new WaitForSecondsRealtime(0.1f);
      // Passes false, whereas the pause panel's exit passes true.
      guiChallenge.ExitChallenge(false);
  }

  /// <summary>
  /// Starts a purchase priced at GetTicketsSpendByChallenge tickets; _Retry is handed to
  /// ManagerBilling.Buy as its callback instead of being run directly.
  /// </summary>
  public void Retry()
  {
      Debug.Log("GUIPnChallengeFinish.Retry");
      Singleton<ManagerBilling>.instance.Buy(_Retry, new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY));
  }

  void _Retry()
  {
      guiChallenge.RetryChallenge(true);
  }

  /// <summary>
  /// Pauses the game, subscribes to balance changes, hands over the empty pause and back handlers,
  /// then refreshes the retry widgets once, since no balance event may arrive while the panel is
  /// open.
  /// </summary>
  void OnEnable()
  {
      Scene2GameLogic.instance.Pause();
      BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
      guiChallengeController.guiControllerGame.SetPauseFunction(DisableBackButtonActtion);
      guiChallengeController.guiControllerGame.SetBackPauseFunction(DisableBackButtonActtion);
      UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);

      // isPnWin false plays challengeLose, true plays challengeWin.
      if(isPnWin == false)
          Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeLose);
      else
          Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeWin);
  }

  /// <summary>
  /// Matches the OnEnable subscription, so a disabled or destroyed panel gets no balance events and
  /// re-enabling does not register the handler twice.
  /// </summary>
  void OnDisable()
  {
      BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
  }

  /// <summary>
  /// Ignores other currencies; for tickets it reads the balance twice, showing wdRetryOff below 1
  /// and wdRetryOn above 0.
  /// </summary>
  void UpdateRetryStatus(CurrencyType currency)
  {
      if(currency == CurrencyType.TICKET_CURRENCY)
      {
          NGUITools.SetActive(wdRetryOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY)  <  1);
          NGUITools.SetActive(wdRetryOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0);
      }
  }


	/// <summary>
	/// Empty method given to the game controller as both its pause and back-pause function, so
	/// calling either runs nothing.
	/// </summary>
	void DisableBackButtonActtion()
  {
  }

}
