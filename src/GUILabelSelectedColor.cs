/*
 * Marks one of two labels as selected: true highlights lbOption1 and greys lbOption2, false does
 * the reverse, using GUIUtils colors.
 */
using UnityEngine;

public class GUILabelSelectedColor : MonoBehaviour
{
	public UILabel lbOption1;
	public UILabel lbOption2;
		
	public void UpdateLabelColor(bool option)
	{
		if (option)
		{
			lbOption1.color = GUIUtils.instance.VerdeAguaClaro;
			lbOption2.color = GUIUtils.instance.GrisDeseleccionado;
		}
		else
		{
			lbOption1.color = GUIUtils.instance.GrisDeseleccionado;
			lbOption2.color = GUIUtils.instance.VerdeAguaClaro;
		}
	}
		
}
