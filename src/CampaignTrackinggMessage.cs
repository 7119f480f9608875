/*
 * Campaign fields filled from JSON; CampaignTracking reads only source.
 */
using UnityEngine;

public class CampaignTrackinggMessage {
	public string source;
	public string medium;
	public string term;
	public string content;
	public string campaign;
}
