using UnityEngine;

/// <summary>
/// Player progress widget.
/// </summary>
public class GUIWdProgress : MonoBehaviour
{
	public void ShowExplorationProgress()
	{
		throw new System.NotImplementedException("free drive, issue 6");
	}
}
