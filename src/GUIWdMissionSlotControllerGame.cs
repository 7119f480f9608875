/*
 * Shows a compact in-game indicator for a MissionSlot: a progress fill, a timer circle with its
 * border, and an icon label, all recolored per mission state. Awake caches the tweens on
 * wdContain. Init or OnEnable draws the indicator and records the state, and UpdateData, called
 * from outside, refreshes progress and the timer and redraws when the slot's state changes. Each
 * redraw starts a coroutine that plays the container tweens, waits 0.375 s of unscaled time, then
 * applies the icon, fills and colors for the new state.
 */
using System.Collections;
using UnityEngine;
using System;

public class GUIWdMissionSlotControllerGame : MonoBehaviour
{
    public GameObject wdContain;

    /// <summary>
    /// Any of these may be null; each use checks it first.
    /// </summary>
    TweenScale wdContainTweenScale;
    TweenRotation wdContainTweenRotation;
    TweenPosition wdContainTweenPosition;

    [Header("Time")]
    public UISprite spFillCircle;
    public UISprite spFillCircleBorder;

    [Header("Progreso")]
    public UISprite spFill;
	public UILabel lbIcon;

    [SerializeField]
    MissionSlot slot;

    MissionState currentState = MissionState.UNASSIGNED;

    float target;
    float value;
    string labelText;

    void Awake ()
    {
        wdContainTweenScale = wdContain.GetComponent<TweenScale>();
        wdContainTweenRotation = wdContain.GetComponent<TweenRotation>();
        wdContainTweenPosition = wdContain.GetComponent<TweenPosition>();
    }

    public void OnEnable()
    {
        // Called before the slot test because InitSlotGUI tests slot itself.
        InitSlotGUI();

        if (slot)
        {
            currentState = slot.data.missionDataPrefs.state;
        }
    }

    public void Init(MissionSlot slot)
    {
        this.slot = slot;
        InitSlotGUI();

        // Recorded after drawing so the next UpdateData does not redraw the same state.
        currentState = slot.data.missionDataPrefs.state;
    }

    public void Skip()
    {
        if (slot)
        {
            slot.MissionTimeOut(Analitycs_MISSION_TYPE.SKIP, false);
        }
    }

    public void UpdateData()
    {
        if (slot)
        {
			GetProgress();
			
			// Checks the state recorded before this call. In COMPLETED the circles keep the full
			// fill set by ChangeColorCompleted.
			if (currentState == MissionState.IN_PROGRESS || currentState == MissionState.WAITING)
			{
				spFillCircle.fillAmount = spFillCircleBorder.fillAmount = slot.GetFillTimeAmount();
			}
			
			if (currentState != slot.data.missionDataPrefs.state)
			{		
				currentState = slot.data.missionDataPrefs.state;
				// Only a state change starts a redraw coroutine, so steady calls do not restart
				// the tweens.
				InitSlotGUI();
			}
        }
    }

    public void InitSlotGUI()
    {
        if (slot)
        {
			GetProgress();
			
            // This local shadows the field; drawing leaves the field unchanged.
            MissionState currentState = slot.mission.missionDataPrefs.state;

            switch (currentState)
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
        }
    }

    public void UpdateGUIWaiting()
    {
        StartCoroutine(ChangeColorWaiting());
    }

    public void UpdateGUICompleted()
    {
		StartCoroutine(ChangeColorCompleted());
    }

    public void UpdateGUIActived()
    {
		StartCoroutine(ChangeColorActive());
    }

    #region PRIVATE_METHODS
	
    private void GetProgress()
    {
        target = slot.mission.missionData.targetValue;
        value = slot.mission.missionDataPrefs.currentValue;

        // Only the target gets units; the current value is formatted without them.
        labelText = GetValueWithUnits(value) + " / " + GetValueWithUnits(target, true);
		
		// A completed mission gets a full bar even if currentValue is below target. Otherwise 30
		// of 120 gives a fill of 0.25.
		if (slot.mission.missionDataPrefs.state == MissionState.COMPLETED)
		{
			spFill.fillAmount = 1;
		}
		else
		{
			spFill.fillAmount = value / target;
		}
    }

    private string GetValueWithUnits(float amount, bool units = false)
    {
        // Distance types use the unit converter; any other type is truncated to an integer string.
        switch (slot.mission.missionData.mission)
        {
            case MissionType.DRIFT_DISTANCE:
            case MissionType.DRIVEN_DISTANCE:
                return Converter.MetersToCurrentUnits(amount, true, units);
            default:
                return ((int)amount) + "";
        }
    }
    #endregion
	
	IEnumerator ChangeColorWaiting ()
	{
		if (wdContainTweenScale)
			wdContainTweenScale.PlayForward();
		if (wdContainTweenRotation)
            wdContainTweenRotation.PlayForward();
		// The waiting and active states stop the position tween and reset it to its start; only
		// completed plays it.
		if (wdContainTweenPosition)
		{
			wdContainTweenPosition.enabled = false;
            wdContainTweenPosition.ResetToBeginning();
		}
		
		// The colors change only after the tweens have had 0.375 s, whatever the timeScale.
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.375f);	
		
		lbIcon.text = "€";
        // The bar is emptied here, but the next UpdateData recomputes it from currentValue,
        // because the state is not COMPLETED.
        spFill.fillAmount = 0;
		lbIcon.color = GUIUtils.instance.MisionRojoBorde;
		spFillCircle.color = GUIUtils.instance.MisionRojoBorde;
		spFillCircleBorder.color = GUIUtils.instance.MisionRojoFondo;
	}
	
	IEnumerator ChangeColorCompleted ()
	{
		if (wdContainTweenScale)
			wdContainTweenScale.PlayForward();
		if (wdContainTweenRotation)
            wdContainTweenRotation.PlayForward();
		if (wdContainTweenPosition)
		{
			wdContainTweenPosition.enabled = true;
			wdContainTweenPosition.PlayForward();
		}
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.375f);
		
		lbIcon.text =  "%";
        // All three fills are set to 1. UpdateData stops driving the circles in this state, so
        // they stay full.
        spFill.fillAmount = spFillCircleBorder.fillAmount = spFillCircle.fillAmount = 1;
		lbIcon.color = GUIUtils.instance.MisionVerdeCrono;
        spFill.color = spFillCircle.color = GUIUtils.instance.MisionVerdeBase;
        spFillCircleBorder.color = GUIUtils.instance.MisionVerdeMuyBorde;
	}
	
	IEnumerator ChangeColorActive ()
	{
		if (wdContainTweenScale)
			wdContainTweenScale.PlayForward();
		if (wdContainTweenRotation)
            wdContainTweenRotation.PlayForward();
		if (wdContainTweenPosition)
		{
			wdContainTweenPosition.enabled = false;
            wdContainTweenPosition.ResetToBeginning();
		}		
		
		yield return CoroutineUtil.WaitForUnscaledSeconds(0.375f);
		
		// The icon is looked up per mission type. The waiting and completed states use fixed
		// glyphs.
		lbIcon.text = GUIUtils.instance.GetIconKeyFromMission(slot.mission.missionData.mission);
		lbIcon.color = GUIUtils.instance.MisionNaranjaBase;
		spFill.color = GUIUtils.instance.MisionNaranjaBase;
		spFillCircle.color = GUIUtils.instance.MisionNaranjaBase;
		spFillCircleBorder.color = GUIUtils.instance.MisionNaranjaBorde;
	}
}
