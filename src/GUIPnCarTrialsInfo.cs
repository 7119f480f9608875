/*
 * Holds an inspector-assigned tutorial info widget and has no behaviour of its own.
 */
using UnityEngine;

public class GUIPnCarTrialsInfo : MonoBehaviour 
{
	[Header("GUI References")]
    public UIWidget wdTutorialInfo;
}
