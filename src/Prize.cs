/*
 * Serializable roulette prize whose Give pays out by prizeType through the billing, tickets or
 * daily-reward managers; the prize subclasses only fill these fields in their constructors.
 */
using UnityEngine;

[System.Serializable]
public class Prize {

	public int id;
	public float weight;
	public string name;
	public string sprite;
	//para usar sprites desde atlas gui = name del prefab, spriteframe=nombre del atlas
	public string spriteFrame;
	public int amount;
	public RoulettePrizeType prizeType;
	public CurrencyType currencyType;
	public bool isHide;

	public void Give() {
		Debug.Log("Prize.Give"+prizeType+"       "+currencyType+"    "+amount);
		switch (prizeType) {
		case RoulettePrizeType.BLUE_PRINT:			
			Singleton<ManagerBilling> .instance.Give(currencyType, amount); 
			break;
		case RoulettePrizeType.TICKETS_X:			
			Singleton<ManagerTickets>.instance.Give(amount); 
			break;
		case RoulettePrizeType.TICKETS_REFILL:			
			// Refills all tickets, so amount is ignored here.
			Singleton<ManagerTickets>.instance.GiveAll(); 
			break;
		case RoulettePrizeType.HARD_CURRENCY:			
			Singleton<ManagerBilling> .instance.Give(currencyType, amount); 
			break;
		case RoulettePrizeType.UNLOCK_CAR:			
			Singleton<ManagerDailyReward>.instance.CloseDailyReward();
			// Passes the numeric value of currencyType to the garage.
			GUIControllerMainMenu.instance.GoToGarageAfterDailyReward((int)currencyType);
			break;
		case RoulettePrizeType.POWER_UP:		
			break;
		default:
			break;
		}
	}

	public bool isEquals(Prize prize) {
		// Compares names only, so two prizes both named " ", such as a blueprint and an unlock-car
		// prize, count as equal.
		return name == prize.name;
	}

}
