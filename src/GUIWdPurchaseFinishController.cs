/*
 * Result popup shown after a purchase. Init picks the icon and the amount label for the bought
 * item. Cancel destroys the popup and is bound to the back button until then. When wrong is set,
 * enabling plays the negative click sound.
 */
using UnityEngine;

public class GUIWdPurchaseFinishController : MonoBehaviour {
	
	public UISprite spIcon;
	
	public UILabel lbAmount;
	
	public bool wrong;
	
	void OnEnable() {
		
		Singleton<BackButton>.instance.AddAction(Cancel);
		
		if(wrong) {
			Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.negativeClic);
		}
	}
	
	void OnDestroy() {
		
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}
	
	public void Init(VirtualMarket virtualObject, bool isNegative) {
		
		// Types are compared exactly. Offers, bundles and ticket refills show a fixed sprite with
		// no amount. Other items use their credit-store sprite and show an amount only for a
		// BillingGainPack gain; any other gain closes the popup at once.
		if(virtualObject.GetType() == typeof(VirtualOffer)) {
			
			spIcon.spriteName = "SpOfferPopUp";
			NGUITools.SetActive(lbAmount.gameObject, false);
		}
		else if(virtualObject.GetType() == typeof(VirtualBundle)) {
			
			spIcon.spriteName = "SpOfferPopUp";
			NGUITools.SetActive(lbAmount.gameObject, false);
		}
		else if(virtualObject.gain.GetType() == typeof(BillingGainTicketRefill)) {
			
			spIcon.spriteName = "TicketsPopup";
			NGUITools.SetActive(lbAmount.gameObject, false);
		}
		else if(virtualObject.gain.GetType() != typeof(BillingGainTicketRefill)){
		
			spIcon.spriteName = Singleton<GUIUtils>.instance.CreditStoreToKey(virtualObject.creditStore);
			
			if(virtualObject.gain.GetType() == typeof(BillingGainPack)) {
				
				Price price = ((BillingGainPack)virtualObject.gain).gain;
				
				lbAmount.text = price.amount.ToString("N0",Singleton<GUIUtils>.instance.ci);
				
				NGUITools.SetActive(lbAmount.gameObject, true);
			}
			else {
				
				Cancel();
			}
		
		}
	}
	
	public void Cancel() {

		Destroy(gameObject);
	}
}
