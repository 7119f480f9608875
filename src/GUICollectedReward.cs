/*
 * Switches a reward display between two views that are never shown together. The collectable view
 * shows the currency amount for a bulleye reward type, and the toolkit view shows fixed sprites, a
 * red tint and a "--" count. Each Init method fills its own view and hides the other, and
 * DisableAll hides both.
 */
using UnityEngine;
/// <summary>
/// GUI collected reward.
/// </summary>
public class GUICollectedReward : MonoBehaviour
{
/* ATTRIBUTES ************************************************************************************/
	
	[Header("Collected Icon")]
	public UISprite spIcon;
	public UISprite spIconShadow;

	[Header("Collected count")]
	public UILabel lblCountReward;
	
	[Header("Collected rewards")]
	public UILabel lblCurrencyAmount;
	public UILabel lblExperienceAmount;

	[Header("Objects to disable on toolkits")]
	public GameObject wdCollectable;
	public GameObject wdToolkit;

	[Header("Toolkit Icon")]
	public UISprite spToolkitIcon;
	public UISprite spToolkitIconShadow;

	[Header("Toolkit count")]
	public UILabel lblToolkitCountReward;

/* METHODS ***************************************************************************************/
	
	public void InitKitUpgrade()
	{
		// The toolkit view gets fixed values here and shows no real count.
		spToolkitIcon.spriteName = "Toolbox_03";
		spToolkitIconShadow.spriteName = "SPToolBoxShadow";
		spToolkitIconShadow.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		lblToolkitCountReward.text = "--";
		lblToolkitCountReward.color = Singleton<GUIUtils>.instance.RojoPrincipal;

		wdCollectable.SetActive(false);
		wdToolkit.SetActive(true);
	}
	public void InitCollectable(BulleyeInfo colletable)
	{
		spIconShadow.spriteName = "SPTierShadow";
		// The amount comes from the manager's reward table for the collectable's type. Appending
		// string.Empty turns the number into text.
		lblCurrencyAmount.text = Singleton<ManagerBulleye>.instance.GetRewardByType(colletable.type).amount + string.Empty;

		wdCollectable.SetActive(true);
		wdToolkit.SetActive(false);
	}

	public void DisableAll()
	{
		wdCollectable.SetActive(false);
		wdToolkit.SetActive(false);
	}
}
