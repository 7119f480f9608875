/*
 * Parses a JSON campaign message and passes its non-empty source on to ManagerAnalitycs
 * attribution.
 */
using UnityEngine;

public class CampaignTracking : MonoBehaviour {

	void campaignTrackingRequestCallbackInternal(string message){
		CampaignTrackinggMessage data = new CampaignTrackinggMessage();
		
		JsonUtility.FromJsonOverwrite(message, data);
		
		if(data.source != null && data.source.Length > 0){
			ManagerAnalitycs.instance.Atributtion(data.source);
		}
	}
}
