/*
 * Shows a car's level progress and next-level price, refreshed whenever CarProgressController
 * raises a level-up event while the panel is enabled. IncreaseCarLevel passes the next level's
 * prices to the billing manager, with the progress object's IncreaseLevel as the purchase
 * callback.
 */
using UnityEngine;

public class GUIPnCarProgress : MonoBehaviour {
    [Header("Widgets References")]
    public UIWidget wdMaxLevel;
    public UIWidget wdButtonPay;
    public UIWidget wdBluePrint;
    [Header("UI References")]
    public UILabel lbAmount;
    public UILabel lbPriceSC;    
    public UILabel lbPriceSCBluePrint;
    [Header("ProgressBar")]
    public UISprite fillBar;

    private CarInfo currentCarInfo;

    private void OnEnable() {
        CarProgressController.OnCarProgressLevelUp += UpdateInfo;
    }

    private void OnDisable() {
        CarProgressController.OnCarProgressLevelUp -= UpdateInfo;
    }

    public void UpdateInfo(CarInfo carInfo) {
        currentCarInfo = carInfo;

        CarProgress carProgress = currentCarInfo.carProgress.progress;
        lbAmount.text = carProgress.level + "/" + currentCarInfo.carProgress.GetHighLevel();
        // The fill is level divided by the highest level, e.g. 3 of 10 gives 0.3; the float casts
        // avoid integer division.
        fillBar.fillAmount = (float)carProgress.level / (float)currentCarInfo.carProgress.GetHighLevel();
        // The first price is read before the max-level check, so GetNextLevel must return a level
        // with at least one price even at the highest level.
        lbPriceSC.text = currentCarInfo.carProgress.GetNextLevel().prices[0].amount.ToString();
        if (currentCarInfo.carProgress.isHighLevel()) {
            NGUITools.SetActive(wdButtonPay.gameObject, false);
            NGUITools.SetActive(wdMaxLevel.gameObject, true);
        }
        else {
            NGUITools.SetActive(wdButtonPay.gameObject, true);
            NGUITools.SetActive(wdMaxLevel.gameObject, false);
            // A second price, when present, turns on the blueprint option and its price label.
            if (currentCarInfo.carProgress.GetNextLevel().prices.Length > 1) {
                NGUITools.SetActive(wdBluePrint.gameObject, true);
                lbPriceSCBluePrint.text = currentCarInfo.carProgress.GetNextLevel().prices[1].amount.ToString();
            } else {
                NGUITools.SetActive(wdBluePrint.gameObject, false);
            }
        }
    }

    public void IncreaseCarLevel() {
        // UpdateInfo must have run first, because it sets the car used here.
        Singleton<ManagerBilling>.instance.Buy(currentCarInfo.carProgress.IncreaseLevel, currentCarInfo.carProgress.GetNextLevel().prices);
    }
}
