/// <summary>
/// Blueprint prize whose currency type and sprite come from the given blueprint; its name is a
/// single space, so isEquals matches other space-named prizes.
/// </summary>
[System.Serializable]
public class PrizeBluePrint:Prize {

	public BluePrint bluePrint;

	public PrizeBluePrint(BluePrint bluePrint ,int amount, float weight, int id, bool isHide) {
		this.id = id;
		this.weight = weight;
		this.amount = amount;
		this.bluePrint = bluePrint;
		this.isHide = isHide;
		this.name = " ";
		this.sprite = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(bluePrint.currencyType);
		this.prizeType = RoulettePrizeType.BLUE_PRINT;
		this.currencyType = bluePrint.currencyType;
	}
}
