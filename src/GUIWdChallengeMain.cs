/*
 * One challenge row in the main challenge list: shows name, icon and three prizes, and when
 * selected, highlights itself and fills the shared info panel. The panel calls UpdateElementInfo
 * with a 1-based index, and row 1 selects itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdChallengeMain : MonoBehaviour
{
	public GUIPnChallengeMain guiPnChallengeMain;
	public UILabel lbChallengeName;
	public UILabel icChallenge;
	public UISprite spBackground;
	int index;
	List<Prize> prizes;
	
	public GUIWdChallengePanelItem prize1;
	public GUIWdChallengePanelItem prize2;
	public GUIWdChallengePanelItem prize3;

	ChallengeInfo chInfo;
	int carId;

	public void UpdateElementInfo(int index, ChallengeInfo chInfo, int carId, GUIPnChallengeMain guiPnChallengeMain)
	{
		if(chInfo == null)
		{
			// A null challenge leaves the row showing its earlier data.
			Debug.LogError("Un challange Info de las 5 pruebas es nulo");
			return;
		}

		this.index = index;
		this.chInfo = chInfo;
		this.carId = carId;

		lbChallengeName.text = Localization.Get(chInfo.challengeLocalizationKey);
		icChallenge.text = GUIUtils.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);
		// The roulette prize list needs at least three entries for the three prize slots.
		prizes = chInfo.slotsThimblerig.GetRoulettePrizeList();
        prize1.UpdatePrizes(prizes[0]);
        prize2.UpdatePrizes(prizes[1]);
        prize3.UpdatePrizes(prizes[2]);
        if (index == 1)
            ChallengeSelected(true);
	}

	public void ChallengeSelected(bool first = false) 
    {
        // Clears every row, including this one, before highlighting, so only one row stays
        // selected.
        foreach (GUIWdChallengeMain row in guiPnChallengeMain.challengesArray) row.ChallengeUnselected();
		
		Color color = GUIUtils.instance.MisionVerdeMuyBorde;

		icChallenge.color = color;
		lbChallengeName.color = color;
		spBackground.color = GUIUtils.instance.PhotoNotCollected;

		prize1.ItemSelected(true);
		prize2.ItemSelected(true);
		prize3.ItemSelected(true);

		// The shared detail panel gets this row's car, challenge and prizes, so Play there starts
		// this challenge.
		guiPnChallengeMain.guiWdChallengePanelInfo.UpdateInfo(carId, chInfo, prizes);

	}

	public void ChallengeUnselected()
	{
		Color color = GUIUtils.instance.Blanco;
		
		icChallenge.color = color;
		lbChallengeName.color = color;

		// Rows alternate colours by index: odd gets Negro, even gets GrisOscuro. Index 0 is
		// skipped and keeps its colour.
		if(index%2 == 1) 
		{
			spBackground.color = GUIUtils.instance.Negro;
		}
		else if(index != 0)
		{
			spBackground.color = GUIUtils.instance.GrisOscuro;
		}

		prize1.ItemSelected(false);
		prize2.ItemSelected(false);
		prize3.ItemSelected(false);
	}
}
