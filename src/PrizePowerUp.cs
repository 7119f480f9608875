/// <summary>
/// Power-up prize taking name and sprite from the PowerUp; Give does nothing for this type.
/// </summary>
[System.Serializable]
public class PrizePowerUp:Prize {

	public PowerUp powerUp;

	public PrizePowerUp(PowerUp powerUp ,int amount, int weight) {
		this.weight = weight;
		this.amount = amount;
		this.powerUp = powerUp;
		this.name = powerUp.name;
		this.sprite = powerUp.sprite;
		this.prizeType = RoulettePrizeType.POWER_UP;
	}
}
