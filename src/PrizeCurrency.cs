/// <summary>
/// Hard-currency prize named "hc" with empty sprite fields; Give pays amount of HARD_CURRENCY
/// through ManagerBilling.
/// </summary>
[System.Serializable]
public class PrizeCurrency:Prize {

	public PrizeCurrency(int amount, int weight, int id) {
		this.weight = weight;
		this.amount = amount;
		this.id = id;
		this.sprite = string.Empty;
		this.spriteFrame = string.Empty;
		this.name = "hc";
		this.prizeType = RoulettePrizeType.HARD_CURRENCY;
		this.currencyType = CurrencyType.HARD_CURRENCY;
	}
}
