/*
 * Drives one mission card in a menu: it shows a MissionSlot's state (in progress, completed,
 * waiting) through visible widgets, colors and labels, and turns claim or skip input into currency
 * payouts and MissionTimeOut calls. Init or OnEnable copies the slot's state into currentState.
 * UpdateData, called from outside, refreshes the timer and, when the slot's state differs from
 * that copy, plays tweens and sounds and rebuilds the card through InitSlotGUI after a short
 * delay. Claims run through the GetReward coroutine, whose mustClaim flag lets OnDisable finish a
 * payout the coroutine did not reach.
 */
using System;
using System.Collections;
using UnityEngine;

public class GUIWdMissionSlotController : MonoBehaviour
{
    [Header("Titulo")]
	public UILabel              lbMissionName;
	public UIWidget             wdCompleted;
    public UIWidget             wdCompletedBot;
    public UIWidget             wdNextMission;
	public UILabel              lbChronometer;
	public UISprite             spFillCircle;
	public UILabel              lbInfo;
	public UILabel              lbNextMission;
	public UILabel              icCircle;
	
    [Header("Botones")]
	public UIWidget             wdClaimButtons;
	public UIWidget             wdSkipButton;
	
    [Header("Progreso")]
	public UIWidget             wdProgess;
	public UILabel              lbProgress;
	public UISprite             spFill;
	public UILabel              lbRewardAmount;
	
	[Header("Elementos coloreables")]
	public UISprite             spCronoBase;
	public UISprite             spBorder;
	public UISprite             spBase;	
	public UILabel              lbMissionIcon;
	public UILabel              lbCircleIcon;
	
	/// <summary>
	/// Bound by Init; Claim, ClaimTwice, Skip, UpdateData and InitSlotGUI do nothing while it is
	/// unset.
	/// </summary>
	[SerializeField] MissionSlot slot;
	
	/// <summary>
	/// Shared by GetReward and OnDisable; claimTwice keeps the doubling choice so OnDisable pays
	/// the amount the coroutine would have paid.
	/// </summary>
	bool mustClaim = false;
	bool claimTwice;
	
    /// <summary>
    /// Last state the card was drawn for; UpdateData compares it with the slot's live state to
    /// detect a transition.
    /// </summary>
    MissionState currentState = MissionState.UNASSIGNED;
	
    /// <summary>
    /// Filled by GetProgress; InitSlotGUI reads target afterwards when it formats the description.
    /// </summary>
    float       target;
    float       value;
    string      labelText;
	
	[Header("Referencias AudioSources")]
    public AudioSource            clipCover;
	public AudioSource            clipBright;

    public void OnEnable()
    {
        // Reset here because OnDisable pays without clearing the flag, so without this a later
        // disable would pay again.
        mustClaim = false;

        if (slot)
        {
            // Copying the live state keeps UpdateData from treating changes made while disabled as
            // a new transition.
            currentState = slot.data.missionDataPrefs.state;
        }
    }

    void OnDisable()
    {
        // mustClaim is set only while GetReward is between its short wait and its payout. If the
        // object is disabled in that window, the coroutine stops, so the reward is paid and the
        // mission closed here instead.
        if (mustClaim)
        {
            ManagerBilling.instance.Give(CurrencyType.HARD_CURRENCY, slot.mission.missionDataPrefs.rewardData.amount * (claimTwice ? 2 : 1));
			slot.MissionTimeOut (Analitycs_MISSION_TYPE.CLAIMED, claimTwice);
        }
		
		// Runs on every disable, claimed or not, so the top bar notification follows whether any
		// mission is still ready to claim.
		if (GUIWdTopBar.instance)
		{
			NGUITools.SetActive (GUIWdTopBar.instance.wdMissionsNotification.gameObject, MissionsManager.instance.MissionReadyToClaim ());
		}
    }
	
    public void Init(MissionSlot slot)
    {
		Debug.Log ("GUIWdMissionSlotController.Init");
		
        this.slot = slot;
        InitSlotGUI();

        // Stored after drawing so the next UpdateData sees no change and does not replay the
        // transition tween.
        currentState = slot.data.missionDataPrefs.state;
    }

    public void Claim()
    {
        if (slot)
        {
            NGUITools.SetActive(wdClaimButtons.gameObject, false);
            lbRewardAmount.GetComponent<TweenScale>().PlayForward();
            // Only the single-claim path rewrites the amount label; ClaimTwice leaves the text
            // that InitSlotGUI set.
            lbRewardAmount.text = slot.mission.missionDataPrefs.rewardData.amount.ToString("N0", GUIUtils.instance.ci);
            // Started by name with one argument; false selects the single payout.
            StartCoroutine("GetReward", false);
        }
    }

    public void ClaimByVideoReward()
    {
        Debug.Log("GUIWdMissionSlotController.ClaimByVideoReward");
        // ClaimTwice is passed as the callback; this method claims nothing itself.
        ManagerAds.instance.LoadVideoReward(ClaimTwice);
    }

    public void ClaimTwice()
    {
        if (slot)
        {
            NGUITools.SetActive(wdClaimButtons.gameObject, false);
			lbRewardAmount.GetComponent<TweenScale> ().PlayForward ();
            StartCoroutine("GetReward", true);
            ManagerAnalitycs.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.CURRENCY_X2, slot.mission.missionDataPrefs.rewardData.amount);
        }
    }

    public IEnumerator GetReward(bool doubleReward)
    {
        mustClaim = true;
        claimTwice = doubleReward;
        // This unscaled 0.1 s wait is the window that OnDisable covers, and it still elapses when
        // timeScale is zero.
        yield return StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.1f));

        Mission finalizedMission = slot.mission;

        // Example: with an amount of 50, this branch pays 50 and the other pays 100;
        // MissionTimeOut gets the same doubling flag.
        if (!doubleReward)
        {
            ManagerBilling.instance.Give(CurrencyType.HARD_CURRENCY, slot.mission.missionDataPrefs.rewardData.amount);
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.CLAIMED, false);
        }
        else
        {
            ManagerBilling.instance.Give(CurrencyType.HARD_CURRENCY, slot.mission.missionDataPrefs.rewardData.amount * 2);
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.CLAIMED, true);
        }

        // Cleared only after the payout, so OnDisable cannot pay a second time once this point is
        // reached.
        mustClaim = false;
		
		if (GUIWdTopBar.instance)
		{
			NGUITools.SetActive (GUIWdTopBar.instance.wdMissionsNotification.gameObject, MissionsManager.instance.MissionReadyToClaim ());
		}
    }

    public void SkipByVideoReward()
    {
        ManagerAds.instance.LoadVideoReward(Skip);
    }

    void Skip()
    {
        if (slot)
        {
            // Forcing UNASSIGNED makes the next UpdateData treat the state MissionTimeOut leaves
            // as a change, so the card animates and rebuilds.
            currentState = MissionState.UNASSIGNED;
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.SKIP, false);
            ManagerAnalitycs.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.SKIP, 0);
        }
    }
	
	public void UpdateData()
	{
		if (slot)
		{		
			lbChronometer.text = slot.GetTime();
            spFillCircle.fillAmount = slot.GetFillTimeAmount();

            // On a change, the card scales and fades and is rebuilt 0.18 s later, so the new
            // layout appears mid-tween. IN_PROGRESS and WAITING each play a sound; other states
            // play none.
            if (currentState != slot.data.missionDataPrefs.state)
			{		
				currentState = slot.data.missionDataPrefs.state;
				
				GetComponent<TweenScale> ().PlayForward ();
                GetComponent<TweenAlpha>().PlayForward();

				StartCoroutine (WaitAndUpdateUI ());
				
				if (currentState == MissionState.IN_PROGRESS)
				{
					clipBright.Play ();
				}
				else if (currentState == MissionState.WAITING)
				{
					clipCover.Play ();
				}
			}
		}
	}
	
	IEnumerator WaitAndUpdateUI ()
	{
		yield return StartCoroutine (CoroutineUtil.WaitForUnscaledSeconds (0.18f));
		InitSlotGUI ();
	}

    public void InitSlotGUI()
    {
        if (slot)
        {
            // This local shadows the field, so building the GUI never updates the field.
            MissionState currentState = slot.mission.missionDataPrefs.state;

            // WAITING hides the name, progress and info and shows the next-mission widgets.
            // COMPLETED shows the completed widgets and claim buttons and hides the timer.
            // IN_PROGRESS adds the skip button. Any other state keeps the name, progress, info and
            // timer.
            NGUITools.SetActive(lbMissionName.gameObject, currentState != MissionState.WAITING);
            NGUITools.SetActive(wdCompleted.gameObject, currentState == MissionState.COMPLETED);
            NGUITools.SetActive(wdCompletedBot.gameObject, currentState == MissionState.COMPLETED);
            NGUITools.SetActive(wdNextMission.gameObject, currentState == MissionState.WAITING);
            NGUITools.SetActive(wdClaimButtons.gameObject, currentState == MissionState.COMPLETED);
            NGUITools.SetActive(wdSkipButton.gameObject, currentState == MissionState.IN_PROGRESS);
            NGUITools.SetActive(wdProgess.gameObject, currentState != MissionState.WAITING);
            NGUITools.SetActive(lbChronometer.gameObject, currentState != MissionState.COMPLETED);
            NGUITools.SetActive(spFillCircle.gameObject, currentState != MissionState.COMPLETED);
            NGUITools.SetActive(lbInfo.gameObject, currentState != MissionState.WAITING);
            NGUITools.SetActive(lbNextMission.gameObject, currentState == MissionState.WAITING);

            // Must come before the text below, which formats target.
            GetProgress();

            if (slot.mission.missionData.mission == MissionType.DESTROY_BREAKABLES)
            {
                // auxiliarValue holds the breakable kind as a float; it is truncated to int before
                // the enum cast.
                MissionBreakableType type = (MissionBreakableType)(int)slot.mission.missionData.auxiliarValue;

                // The title format takes the breakable name as its first argument; the description
                // takes the target first and the name second.
                lbMissionName.text = string.Format(Localization.Get(GUIUtils.MissionToKey(slot.mission.missionData.mission)), GUIUtils.instance.GetBreakableStringFromBreakableMission(type));
				lbInfo.text = string.Format(Localization.Get(GUIUtils.MissionToDescriptionKey(slot.mission.missionData.mission)), GetValueWithUnits(target, true), GUIUtils.instance.GetBreakableStringFromBreakableMission(type));
            }
			else
			{
				lbMissionName.text = Localization.Get(GUIUtils.MissionToKey(slot.mission.missionData.mission));
				lbInfo.text   = string.Format(Localization.Get (GUIUtils.MissionToDescriptionKey (slot.mission.missionData.mission)), GetValueWithUnits(target, true));
			}	

			lbRewardAmount.text = slot.mission.missionDataPrefs.rewardData.amount.ToString("N0", GUIUtils.instance.ci);

            // A state outside these three keeps whatever colors the card had last.
            switch (slot.mission.missionDataPrefs.state)
            {
                case MissionState.IN_PROGRESS:
                    UpdateGUIActived();
                    
                    break;
                case MissionState.COMPLETED:
                    UpdateGUICompleted();

                    break;
                case MissionState.WAITING:
                    UpdateGUIWaiting();

                    break;
            }

            // Set after the state colors because assigning a widget color also replaces its alpha.
            spBase.alpha = 0.85f;
        }
    }
	
	
	public void UpdateGUIWaiting ()
	{
        spBase.color = GUIUtils.instance.MisionRojoFondo;
		spCronoBase.color = spFillCircle.color =  GUIUtils.instance.MisionRojoTitulo;
		spBorder.color = lbMissionIcon.color = lbCircleIcon.color = GUIUtils.instance.MisionRojoBorde;
		
		// Fixed glyph for WAITING; IN_PROGRESS uses a per-mission icon key instead.
		icCircle.text = "€";
	}
	
	public void UpdateGUICompleted ()
	{
        spBase.color = spFill.color = lbProgress.color = spFill.color = GUIUtils.instance.MisionVerdeBase;
        spCronoBase.color = GUIUtils.instance.MisionVerdeTitulo;
        spBorder.color = lbMissionIcon.color = lbCircleIcon.color = GUIUtils.instance.MisionVerdeMuyBorde;
		
		icCircle.text = "%";
		lbInfo.color = GUIUtils.instance.Blanco;
	}
	
	public void UpdateGUIActived ()
	{
        spFill.color = spBase.color = GUIUtils.instance.MisionNaranjaBase;
        spCronoBase.color = spBorder.color = GUIUtils.instance.MisionNaranjaBorde;
        lbInfo.color = lbCircleIcon.color = lbMissionIcon.color = GUIUtils.instance.MisionMarronIcono;
		
		spFillCircle.color = GUIUtils.instance.MisionNaranjaCrono;
		lbProgress.color = GUIUtils.instance.Blanco;
		icCircle.text = GUIUtils.instance.GetIconKeyFromMission (slot.mission.missionData.mission);
	}

	private void GetProgress()
	{
        target      = slot.mission.missionData.targetValue;

        // A completed mission is drawn full: with a target of 500 the label reads 500 / 500 and
        // the fill is 1, whatever currentValue holds. Otherwise a currentValue of 250 gives a fill
        // of 0.5.
        if (slot.mission.missionDataPrefs.state == MissionState.COMPLETED)
        {
            value   = target;
        }
        else
        {
            value   = slot.mission.missionDataPrefs.currentValue;
        }

        labelText   = GetValueWithUnits(value, true) + " / " + GetValueWithUnits(target, true);

		lbProgress.text = labelText;

        spFill.fillAmount = value / target;
    }
		
	private string GetValueWithUnits(float amount, bool units = false)
	{
		// Distance missions go through the converter, which receives units. Every other type is
		// truncated toward zero and ignores units, so 12.7 shows as 12.
		switch (slot.mission.missionData.mission)
		{
			case MissionType.DRIFT_DISTANCE:
            case MissionType.DRIVEN_DISTANCE:
                return Converter.MetersToCurrentUnits(amount, true, units);
            default:
                return ((int)amount) + "";
        }
	}
}
