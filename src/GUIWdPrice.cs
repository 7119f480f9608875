/*
 * Component holding a UILabel reference, lbAmount, for a price.
 */
using UnityEngine;

public class GUIWdPrice : MonoBehaviour
{
	public UILabel lbAmount;
	
	
	public void UpdateGUI()
	{
	}
	
	
}
