/*
 * Floats a "+amount" label, tinted by reward tier, each time a bulleye is picked. Awake caches the
 * label's three tweens, and OnEnable hides the label and resets and disables them. Each pick waits
 * 0.25 s, sets the text and tint, and replays the tweens, then the label hides 1.5 s later.
 */
using UnityEngine;
using System.Collections;

public class GUIWdBulleyePickedEffect : MonoBehaviour 
{
	//component
	public UILabel lbAmount;
	public UISprite spFade;
	private TweenAlpha alpha;
	private TweenScale scale;
	private TweenPosition position;
	
	private void Awake()
	{
		alpha = lbAmount.GetComponent<TweenAlpha>();
		scale = lbAmount.GetComponent<TweenScale>();	
		position = lbAmount.GetComponent<TweenPosition>();
	}
	
	void OnEnable()
	{
		NGUITools.SetActive(lbAmount.gameObject, false);
		ManagerBulleye.OnCollectionableInfoPicked += OnCollectionableInfoPicked;
		
		alpha.ResetToBeginning();
		scale.ResetToBeginning();
		position.ResetToBeginning();
		
		// Disabled after the reset so the tweens stay still until a pick turns them back on.
		alpha.enabled = false;
		scale.enabled = false;
		position.enabled = false;
	}
	
	void OnDisable()
	{
		ManagerBulleye.OnCollectionableInfoPicked -= OnCollectionableInfoPicked;
		StopAllCoroutines();
	}
	
	void OnCollectionableInfoPicked(BulleyeInfo info)
	{
		StartCoroutine(OnCollectionableInfoPickedCoroutine(info));
	}
	
	IEnumerator OnCollectionableInfoPickedCoroutine(BulleyeInfo info)
	{
		yield return new WaitForSeconds(0.25f);
		NGUITools.SetActive(lbAmount.gameObject, true);
		lbAmount.text = "+" + Singleton<ManagerBulleye>.instance.GetRewardByType(info.type).amount;
		
		// Only BRONZE, SILVER and GOLD set a tint, so any other type keeps the previous color.
		switch(info.type)
		{
		case BulleyesRewardType.BRONZE: spFade.color = Singleton<GUIUtils>.instance.BulleyeBronce; break;
		case BulleyesRewardType.SILVER: spFade.color = Singleton<GUIUtils>.instance.BulleyeSilver; break;
		case BulleyesRewardType.GOLD: 	spFade.color = Singleton<GUIUtils>.instance.BulleyeGold; break;
		}
		
		alpha.enabled = true;
		scale.enabled = true;
		position.enabled = true;
		
		alpha.ResetToBeginning();
		scale.ResetToBeginning();
		position.ResetToBeginning();
		
		alpha.PlayForward();
		scale.PlayForward();
		position.PlayForward();
		
		// An earlier pickup's pending hide is stopped, so it cannot hide this pickup's label early.
		StopCoroutine("DisableAmount");
		// Both calls use the string form because StopCoroutine by name only stops coroutines that
		// were started by name.
		StartCoroutine("DisableAmount");
	}
	
	IEnumerator DisableAmount()
	{
		yield return new WaitForSeconds(1.5f);
		NGUITools.SetActive(lbAmount.gameObject, false);
	}
}
