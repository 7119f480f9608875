/// <summary>
/// Prize that sends the player to the garage, passing currencyType's numeric value; its sprite is
/// the blueprint sprite for that currency type.
/// </summary>
[System.Serializable]
public class PrizeUnlockCar:Prize {

	public PrizeUnlockCar(CurrencyType currencyType, int amount ,float weight, int id) {
		this.id = id;
		this.weight = weight;
		this.amount = amount;
		this.isHide = false;
		this.name = " ";
		this.sprite = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(currencyType);
		this.prizeType = RoulettePrizeType.UNLOCK_CAR;
		this.currencyType = currencyType;
	}
}
