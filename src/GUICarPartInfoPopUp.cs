/*
 * Holds the labels, sprites and widgets of a car part info pop-up, plus message templates;
 * INSTALATION_INFO takes two string.Format arguments, {0} for tier and {1} for rank. Both
 * UpdateGUI and Close are public; Close only deactivates the pop-up's own GameObject.
 * UpdateInfoMessage switches between two layouts.
 */
using UnityEngine;

public class GUICarPartInfoPopUp : MonoBehaviour
{
	const string INFO_UPGRADE_AVAILABLE = "Puedes mejorar esta pieza o sustituirla por una mejor";
	const string INSUFICCIENT_RANK_CAR = "Para mejorar o sustituir esta pieza, necesitas mejorar el rango del coche completando retos";
	const string MAX_RANK_CAR_AND_PIECE = "Rango máximo adquirido";
	const string INSTALATION_INFO = "Instalable en coches de Tier {0} a partir de Rango {1}";
	
	[Header("GUI References")]
	public UILabel lbSell;
	public UILabel lbCarPartName;
	public UILabel lbUpdatePrize;
	public UILabel lbReplacePrize;
	public UILabel lbNeedRank;
	
	[Header("PartBox")]
	public UISprite spCarPartIcon;
	public UISprite spCarPartShadow;
	public UILabel icDots;
	public UISprite spBackgroundFrame;
	
	[Header("Part Info")]
	public UILabel lbTierInfo;
	public UISprite spTierShadow;
	public UILabel icTier;
	public UILabel lbRankInfo;
	public UISprite spRankShadow;
	public UILabel icRankcIcon;
	public UILabel[] rankStars;
	
	[Header("Widgets diferentes casos")]
	public UIWidget wdUpgradeOrReplace;
	public UIWidget wdNeedRank;
	public UIWidget wdMaxRank;
	
	[Header("Buttons references")]
	public UIWidget wdSellButton;
	
	public void UpdateGUI (bool sellButton)
	{
	}
	
	void UpdateInfoMessage(bool sellButton)
	{
		// The sell button and the three status widgets are mutually exclusive. True shows only the
		// sell button; false hides it and turns on all three status widgets at once.
		NGUITools.SetActive(wdSellButton.gameObject, sellButton);
		NGUITools.SetActive(wdUpgradeOrReplace.gameObject, !sellButton);
		NGUITools.SetActive(wdNeedRank.gameObject, !sellButton);
		NGUITools.SetActive(wdMaxRank.gameObject, !sellButton);
	}
	
	
	public void Close ()
	{
		gameObject.SetActive(false);
	}
}
