using UnityEngine;

/// <summary>
/// Progress row base: shows amount / total with a fill bar. For example, 3 of 12 gives "3 / 12" and
/// a fill of 0.25.
/// </summary>
public abstract class GUIWdExplorationEntry : MonoBehaviour 
{	
	public UILabel lbProgress;			
	public UISprite spProgressBar;	
	public UISprite spBackground;	
	
	protected float normalizedProgress;
	
	protected virtual void UpdateGUI(int total, int amount)
	{						
		// Multiplying by 1f makes this float division; integer division would give 0 for any
		// partial progress. A zero total gives 0 rather than NaN.
		normalizedProgress = total != 0 ? 1f*amount/total : 0f;
		
		// Turns red once everything is done. It is never reset here, so a row recycled with lower
		// progress stays red.
		if (amount >= total && total != 0)
		{
			 spBackground.color = Singleton<GUIUtils>.instance.RojoPrincipal;	
		}
		
		lbProgress.text = amount + " / " + total;
		spProgressBar.fillAmount = normalizedProgress;
	}	
}
