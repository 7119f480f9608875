/*
 * Holds an item amount; GiveReward adds it to the selected car's trunk chronometer.
 */
using System;

[Serializable]
public class BulleyeReward
{
	public int amount;

	public BulleyeReward (int amount)
	{
		this.amount = amount;
	}

	public void GiveReward ()
	{		
		Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.PickItem (amount);
	}
}
