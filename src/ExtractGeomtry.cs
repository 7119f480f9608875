/*
 * Exposes one UI widget reference as a serialized field on this component.
 */
using UnityEngine;

public class ExtractGeomtry : MonoBehaviour {

	public UIWidget widget;



	public void ExtactGeomtry()
	{




	}
}
