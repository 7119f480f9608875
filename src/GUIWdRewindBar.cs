/*
 * Forwards a fill amount to one section by index, and Reset sets every section to 0.
 */
using UnityEngine;

public class GUIWdRewindBar : MonoBehaviour 
{
	//atributos
	public GUIWdFillSection[] sections; 
	//Metodos
	public void UpdateGUI(int section, float fillAmount)
	{
		sections[section].UpdateGUI(fillAmount);
	}
	
	public void Reset()
	{
		foreach(GUIWdFillSection fs in sections)
		{
			fs.UpdateGUI(0);
		}
	}
}
