using UnityEngine;

/// <summary>
/// Player progress widget: shows one section of progress at a time.
/// </summary>
public class GUIWdProgress : MonoBehaviour
{
	public UIWidget wdExplorationProgress;

	public UIWidget[] wdOtherProgress;

	/// <summary>
	/// Shows the exploration section (gas stations and photos), whose entries count on enable.
	/// </summary>
	public void ShowExplorationProgress()
	{
		foreach (UIWidget widget in wdOtherProgress)
		{
			NGUITools.SetActive(widget.gameObject, false);
		}
		NGUITools.SetActive(wdExplorationProgress.gameObject, true);
	}
}
