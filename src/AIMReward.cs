/*
 * Each reward subclass overrides GiveReward to pass its stored Price to ManagerBilling's Give. The
 * level reward then also logs two error messages.
 */
using System;
using UnityEngine;
public abstract class AIMReward  
{
	public abstract void GiveReward();
}


[Serializable]
public class LevelReward : AIMReward
{
    public Price currency;
    public override void GiveReward()
    {
        Singleton<ManagerBilling>.instance.Give(currency);

		Logger.LogError("HAY QUE RECARGAR LA RULETA DEL JUGADOR!!!!!!!");
		
		Logger.LogError("HAY QUE DAR TICKETS DE PRUEBAS!!!!!!!");

	}
}

[Serializable]
public class RewardDailyMission: AIMReward
{
    public int exp;
    public Price price;

	public override void GiveReward()
	{        
		Singleton<ManagerBilling>.instance.Give(price);
	
	}
}
