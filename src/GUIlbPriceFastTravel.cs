/*
 * On each enable, writes the challenge DAO's per-challenge ticket spend into the label.
 */
using UnityEngine;

public class GUIlbPriceFastTravel : MonoBehaviour
{
	public UILabel lbPriceFastTravel;
	
	private void OnEnable()
	{
		lbPriceFastTravel.text = EconomyManager.instance.challengeDAO.GetTicketsSpendByChallenge().ToString();
	}
}
