/// <summary>
/// Prize that refills all tickets through ManagerTickets.GiveAll; amount is fixed at 1.
/// </summary>
[System.Serializable]
public class PrizeTicketRefill:Prize {

	public PrizeTicketRefill(int weight, int id) {
		this.id = id;
		this.weight = weight;
		this.amount = 1;
		this.name = "_ticket all";
		this.sprite = "tiket_all";
		this.prizeType = RoulettePrizeType.TICKETS_REFILL;
	}
}
