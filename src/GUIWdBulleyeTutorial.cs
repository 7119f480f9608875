/*
 * Continue hides the tutorial window by deactivating its GameObject.
 */
using UnityEngine;

public class GUIWdBulleyeTutorial : MonoBehaviour 
{

	public void Continue ()
	{
		this.gameObject.SetActive (false);
	}
}
