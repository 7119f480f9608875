/// <summary>
/// Ticket prize whose name embeds the amount, for example "_ticket x5" for five.
/// </summary>
[System.Serializable]
public class PrizeTicket:Prize {

	public PrizeTicket(int amount, int weight, int id) {
		this.id = id;
		this.weight = weight;
		this.amount = amount;
		this.name = "_ticket x"+amount;
		this.sprite = "tiket";
		this.prizeType = RoulettePrizeType.TICKETS_X;
	}
}
