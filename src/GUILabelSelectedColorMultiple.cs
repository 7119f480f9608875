/*
 * Greys every label, then highlights lbOptions[option], so exactly one stays highlighted; option
 * must be a valid index.
 */
using UnityEngine;

public class GUILabelSelectedColorMultiple : MonoBehaviour
{
	public UILabel[] lbOptions;
		
	public void UpdateLabelColor(int option)
	{
		for (int i = 0, c = lbOptions.Length; i < c; i++)
		{
			lbOptions[i].color = GUIUtils.instance.GrisDeseleccionado;
		}
		
		lbOptions[option].color = GUIUtils.instance.VerdeAguaClaro;
	}
}
