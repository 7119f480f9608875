/*
 * Tags a scene object with a location identifier string set in the inspector.
 */
using UnityEngine;

public class GamePositionItem : MonoBehaviour 
{
	public string locationID;
}
