/// <summary>
/// Refill prize carrying a timeIlimited value; Give treats it like any TICKETS_REFILL prize and
/// refills all tickets.
/// </summary>
[System.Serializable]
public class PrizeTicketByTime:Prize {

	public float timeIlimited;

	public PrizeTicketByTime(float timeIlimited, int weight, int id) {
		this.id = id;
		this.weight = weight;
		this.timeIlimited = timeIlimited;
		this.amount = 1;
		this.name = "_ticket all";
		this.sprite = "tiket_all";
		this.prizeType = RoulettePrizeType.TICKETS_REFILL;
	}
}
