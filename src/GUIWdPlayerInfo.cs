/*
 * Holds label and sprite references for the player's currencies, tickets, current and next level,
 * and progress. It has no logic.
 */
using UnityEngine;

public class GUIWdPlayerInfo : MonoBehaviour {

	//-------------------------------------------------------
	//				Variables
	//-------------------------------------------------------
	public UILabel lbHardCurrency;
	public UILabel lbSoftCurrency;
	public UILabel lbTickets;
	public UILabel lbActualLevel;
	public UILabel lbNextLevel;
	public UILabel lbProgress;
	public UISprite spProgress;
}
