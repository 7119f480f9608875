/*
 * Draws one reward card from a Prize: sets card sprite and amount colour by prize type, and shows
 * the car or gold icon only for their own types.
 */
using UnityEngine;

public class GUIWdInfoReward : MonoBehaviour
{
    public UISprite spCard;
    public UISprite spCar;
    public UISprite spGold;
    public UILabel lbAmount;

    public void UpdateItem(Prize prize)
    {
        // N0 prints no decimals, with group separators from GUIUtils' culture, so 1500 shows as x1
        // plus a separator plus 500.
        lbAmount.text = "x" + prize.amount.ToString("N0", GUIUtils.instance.ci);

        // Prize types without a case keep the previous card sprite and colour.
        switch (prize.prizeType)
        {
            case RoulettePrizeType.BLUE_PRINT:
                spCard.spriteName = "SpCardBluePrint";
                lbAmount.color = GUIUtils.instance.AzulT1;
                spCar.spriteName = GUIUtils.instance.GetBluePrintFromCurrencyType(prize.currencyType);
                break;
            case RoulettePrizeType.HARD_CURRENCY:
                spCard.spriteName = "SpDailyCardBase";
                lbAmount.color = GUIUtils.instance.hardCurrencyIconL;
             break;
            case RoulettePrizeType.TICKETS_X:
                spCard.spriteName = "SpTicketsCardBase";
                lbAmount.color = GUIUtils.instance.PhotoNotCollected;
                break;
            case RoulettePrizeType.TICKETS_REFILL:
                spCard.spriteName = "SpTicketsCardBase";
                lbAmount.color = GUIUtils.instance.PhotoNotCollected;
                // A refill replaces the count with a localized text.
                lbAmount.text = Localization.Get("tickets_refill");
                break;
        }

        NGUITools.SetActive(spCar.gameObject, prize.prizeType == RoulettePrizeType.BLUE_PRINT);
        NGUITools.SetActive(spGold.gameObject, prize.prizeType == RoulettePrizeType.HARD_CURRENCY);

    }


}
