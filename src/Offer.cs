/*
 * Describes one store pack offer by its CreditStore and display time, and lists the cars and
 * currency amounts it grants. Availability checks and purchases go to the matching ManagerBilling
 * virtual item.
 */
using UnityEngine;
using System;

[Serializable]
public class Offer {
	#region Propiedades
	[Header ("PROPIEDADES")]
	public CreditStore creditStore;
	public float time;
	#endregion

	#region Objetos a dar con la compra
	[Header ("ELEMENTOS A DAR CON LA COMPRA")]
	public CarInfo[] carIdUnlock;
	public Price[] cash;
	#endregion

	public Offer (CreditStore creditStore) {
		this.creditStore = creditStore;
	}

	public bool isAvailable {
		get {
			VirtualMarket vo = Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore (creditStore);
			// Available only if the virtual item exists, is marked available, and has not already
			// been given.
			return vo != null && vo.isAvaliable && !vo.wasGiven;
		}
	}

	public void Update (CreditStore creditStore) {
		// Only the pack changes; ManagerOffer uses this to point its recommended offer at a random
		// pack.
		this.creditStore = creditStore;
	}

	public void DrawGUI (UISprite spIcon) {
		spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey (creditStore);
	}

	public void Give () {
		// Unlocks each listed car by ID, then grants each cash price; null or empty arrays are
		// skipped.
		if (carIdUnlock != null && carIdUnlock.Length > 0) {
			for (int i = 0, c = carIdUnlock.Length; i < c; i++) {
				Singleton<ManagerCarInfo>.instance.GetCarInfoById (carIdUnlock [i].ID,true).Unlock ();
			}
		}
		if (cash != null && cash.Length > 0) {
			for (int i = 0, c = cash.Length; i < c; i++) {
				Singleton<ManagerBilling>.instance.Give (cash [i]);
			}			
		}
	}

	public void Buy () {
		VirtualMarket vo=Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore (creditStore);
		vo.Buy (null);
	}
}
