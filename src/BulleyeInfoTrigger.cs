/*
 * Shows one bulleye target in the scene and lets the player collect it by entering its trigger.
 * Load stores the entry and sets the look from the selected car's trunk chronometer. When the
 * trunk can take items and no time is left, the reward's badge shows at full opacity with the
 * collider on. Otherwise the badge shows faded with the collider off. Trunk events switch between
 * these states while the component is enabled. A pickup reports to ManagerBulleye, hides the body,
 * tints and plays the optional explosion, then removes this component three seconds later.
 */
using UnityEngine;
using Holoville.HOTween;

public class BulleyeInfoTrigger : MonoBehaviour 
{
	[SerializeField] BulleyeInfo bulleyeInfo;	

	// Given Properties
	public GameObject body;
	public Collider myCollider;
	
	public GameObject GoldBulleye;
	public GameObject SilverBulleye;
	public GameObject BronzeBulleye;

	// Optional
	[Header ("Optional")]
	[SerializeField] BreakablePropExplode explosionEffect;
	//======================================================
	// Events
	//======================================================
	
	void OnEnable()
	{
		CarTrunkChronometer.OnCarTrunkFull += OnCarTrunkFull;
		CarTrunkChronometer.OnCarTrunkAvailable += OnTrunkAvailable;
	}
	
	void OnDisable()
	{
		CarTrunkChronometer.OnCarTrunkFull -= OnCarTrunkFull;
		CarTrunkChronometer.OnCarTrunkAvailable -= OnTrunkAvailable;
	}
	//======================================================
	// External Use
	//======================================================
	public void Load (BulleyeInfo info)
	{
		bulleyeInfo = info;

		// The handlers are called directly here, so the first look matches the trunk's current
		// state without waiting for an event.
		if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.CanPick () && Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft <= 0)
			OnTrunkAvailable (null);
		else
			OnCarTrunkFull ();
	}
	
	//======================================================
	// Internal
	//======================================================
	
	#region Cardispole
	void OnCarTrunkFull ()
	{
		GoldBulleye.SetActive (false);
		SilverBulleye.SetActive (false);
		BronzeBulleye.SetActive (false);
		
		// The fade is applied to ManagerBulleye's badge materials rather than to this object
		// alone.
		Singleton<ManagerBulleye>.instance.SetMaterialsTransparency (ManagerBulleye.TRANSPARENCY_ON_FULL);

		// A type that matches no case, such as NONE, leaves all three badges hidden.
		switch (bulleyeInfo.type)
		{
		case BulleyesRewardType.BRONZE: 
			BronzeBulleye.SetActive (true);
			break;
			
		case BulleyesRewardType.SILVER: 
			SilverBulleye.SetActive (true);
			break;
			
		case BulleyesRewardType.GOLD: 
			GoldBulleye.SetActive (true);
			break;
		}
		
		myCollider.enabled = false;
	}
	
	void OnTrunkAvailable (CarInfo carInfo)
	{
		// The trunk is checked again here, so the event alone cannot re-enable the target while
		// time remains.
		if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.CanPick () && Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft <= 0) 
		{
			GoldBulleye.SetActive (false);
			SilverBulleye.SetActive (false);
			BronzeBulleye.SetActive (false);

			Singleton<ManagerBulleye>.instance.SetMaterialsTransparency (1f);

			switch (bulleyeInfo.type)
			{
			case BulleyesRewardType.BRONZE: 
				BronzeBulleye.SetActive (true);
				break;
				
			case BulleyesRewardType.SILVER: 
				SilverBulleye.SetActive (true);
				break;
				
			case BulleyesRewardType.GOLD: 
				GoldBulleye.SetActive (true);
				break;
			}
			
			myCollider.enabled = true;
		}
	}
	#endregion

	void OnTriggerEnter(Collider other)	
	{
		// Any collider can collect the target; the only gate is the same trunk check used to show
		// it as available.
		if (!Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.CanPick () || Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft > 0) {
			return;	
		}
		
		Singleton<ManagerBulleye>.instance.PickedBulleye (bulleyeInfo);
				
		body.SetActive (false);		

		// New toors have prop explosions, the props explosion system
		// is modular, we just have to change the color according with
		// the reward to simulate that the blow of confetti is correspond to
		// the reward

		if (explosionEffect) 
		{
			// Each particle setting gets the color that matches the reward type; an unmatched type
			// keeps the existing color.
			for (int i = 0; i < explosionEffect.particles.Length; i++) 
			{			
				ParticleVisualsSetting setting = explosionEffect.particles [i];
	
				switch (bulleyeInfo.type) 
				{
				case BulleyesRewardType.BRONZE: 
					setting.particleColor = Singleton<GUIUtils>.instance.BulleyeBronce;
					break;
					
				case BulleyesRewardType.SILVER: 
					setting.particleColor = Singleton<GUIUtils>.instance.BulleyeSilver;
					break;
					
				case BulleyesRewardType.GOLD: 
					setting.particleColor = Singleton<GUIUtils>.instance.BulleyeGold;
					break;
				}

			}
			
			explosionEffect.PlayExplosionEffect ();			
		}
		
		// Removes only this component, not its GameObject, after three seconds.
		Destroy (this,3f);		
	}
}
