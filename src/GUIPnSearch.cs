/*
 * HUD for a timed scoring mode. It shows the chronometer, the minimum score and a running total,
 * and it spawns a floating partial-score widget for each recorded stunt. It can also show the
 * pause panel while freezing game time. Numbers use the shared culture from GUIUtils.
 */
using UnityEngine;
using System;

public class GUIPnSearch : MonoBehaviour 
{
	public UILabel lbChrono;
	public UILabel lbTotalScore; 
	public UILabel lbMinScore;
	public UIWidget wdScorePrefab;
	
	[Header("Panel de Pausa")]
	public UIPanel pnPausePanel;
	
	////VARIABLES
	////Corrutinas que ejecuta destroy stunt entry
	private Coroutine destructionCleanEntryCoroutine;
	private bool destructionCleanEntryCoroutineIsRunning;
	private CoroutineMetaData coroutineMetaDataDestroy;
	private float acumulatedPoints_Destroy;
	private float totalPoints;
	
	public void UpdateChronometer(float seconds)
	{
		lbChrono.text = Converter.SecondsToRaceTime(seconds, true);	
	}
	
	public void SetMinimunScore(float points)
	{
		lbMinScore.text = points.ToString("N0", Singleton<GUIUtils>.instance.ci);
	}
	
	public void ShowPauseMenu()
	{
		// A timeScale of 0 halts scaled time while the panel is shown.
		Time.timeScale = 0;
		
		pnPausePanel.gameObject.SetActive(true);
	}
	
	public void HidePauseMenu()
	{
		pnPausePanel.gameObject.SetActive(false);
	}
	
	public void RegisterDestructionStunt(float points)
	{
	}
	

	
	public void RecordDestructionStunt(float points)
	{
		GameObject go = NGUITools.AddChild(gameObject, wdScorePrefab.gameObject);
		acumulatedPoints_Destroy += points;
		totalPoints += points;
		go.GetComponent<GUIWdSearchPartialScore>().Init(points);
		
		// Points may be negative, and only the total is clamped after adding: a total of 30 plus
		// -50 gives 0, while acumulatedPoints_Destroy keeps the raw sum.
		if(totalPoints < 0)
		{
			totalPoints = 0; 
		}
		
		lbTotalScore.text = totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
		
	}
	
	
	public void TimeUP()
	{
		StopAllCoroutines();
	}
}
