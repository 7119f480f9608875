using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Detail panel for the selected challenge: shows its icon, name, score and rewards, and starts it.
/// Play settles which car to use, then pays the ticket cost through billing, and on success
/// _FastTravel loads the game scene at the challenge's map blip. The start-on and start-off widgets
/// follow the ticket balance while the panel is enabled.
/// </summary>
public class GUIWdChallengePanelInfo : MonoBehaviour {

    private int carId;
    ChallengeInfo chInfo;
    public UILabel icChallenge;
    public UILabel lbChallengeName;
    public UILabel lbScore;
    public UIWidget wdStartOn;
    public UIWidget wdStartOff;

    public GUIWdInfoReward[] guiWdInfoReward;

    public void UpdateInfo(int carId, ChallengeInfo chInfo, List<Prize> prizes)
    {
        this.chInfo = chInfo;
        this.carId = carId;
        icChallenge.text = GUIUtils.instance.GetChallengeIconFromChallengeType(chInfo.challengeType);
        lbChallengeName.text = Localization.Get(chInfo.challengeAuxName);

		lbScore.text = chInfo.GetChallengeScore();

        int i = 0;
        // Fills rewards in order; prizes needs at least as many entries as guiWdInfoReward.
        foreach (GUIWdInfoReward item in guiWdInfoReward)
        {
            item.UpdateItem(prizes[i]);
            i++;
        }
    }

    public void Play()
    {
        YAdsController.ShowFullVideo(5, "任务开始 弹出全屏视频 100%");
        Debug.Log("GUIWdChallengePanelInfo.Paly::::::::::" + (carId > 0 && carId != ManagerCarLoader.instance.selectedCarInfo.ID));
        // A challenge with a positive carId needs that car. An unlocked car becomes selected; a
        // locked one raises the deny pop-up and stops before any tickets are spent.
        if (carId > 0 && carId != ManagerCarLoader.instance.selectedCarInfo.ID)
        { 
            if (ManagerCarInfo.instance.GetCarInfoById(carId).IsUnlock())
            {
                ManagerCarLoader.instance.selectedCarInfo = ManagerCarInfo.instance.GetCarInfoById(carId, false);
            }
            else
            {
                ManagerPopUps.instance.LaunchCarDeny(carId);
                return;
            }
        }
        else if (carId > 0 && carId == ManagerCarLoader.instance.selectedCarInfo.ID && !ManagerCarInfo.instance.GetCarInfoById(carId).IsUnlock())
        {
            ManagerPopUps.instance.LaunchCarDeny(carId);
            return;
        }
        else if (ManagerCarLoader.instance.selectedCarInfo.IsUnlock())
        {
            Debug.Log("222222222222222222222222");
        }
        else
        {
            CarInfo[] items = ManagerCarInfo.instance.GetCars(true);
            ManagerCarLoader.instance.selectedCarInfo = items[items.Length - 1];
        }

        // _FastTravel runs as the purchase callback, with the price taken from the challenge
        // economy data.
        Singleton<ManagerBilling>.instance.Buy(_FastTravel, new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
        NGUITools.SetActive(wdStartOn.gameObject, false);
        return;
    }

    void _FastTravel()
    {
        Debug.Log("::::::::::::::::GUIWdChallengePanelInfo._FastTravel:::::::::::::" + ManagerChallenge.instance.enterAChallenge);
        // The flag blocks a second callback from loading the scene twice.
        if (ManagerChallenge.instance.enterAChallenge)
            return;

        BackButton.instance.enabled = false;
        ManagerChallenge.instance.enterAChallenge = true;
        // The scene manager must get the challenge flag and info before LoadMainScene runs.
        ManagerScenes.instance.goToChallenge = true;
        ManagerScenes.instance.challengeInfo = chInfo;

        ManagerCarLoader.instance.lastPointInteractionable = new PointInteractionable();
        // The car appears at the challenge's blip position with no rotation.
        ManagerCarLoader.instance.lastPointInteractionable.position = ManagerPOIInfo.instance.GetBlipChallenge(chInfo).position;
        ManagerCarLoader.instance.lastPointInteractionable.rotation = Quaternion.identity;

        ManagerScenes.instance.LoadMainScene(MainScene.GAME, true);
    }

    void OnEnable()
    {
        Debug.Log("GUIWdChallengePanelInfo.OnEnable:::::::::::::::" + (chInfo != null ? chInfo.gameObject.name : "null"));
        BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
        // Sets the start buttons from the current balance right away instead of waiting for a
        // change event.
        UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);
    }

    void OnDisable()
    {
        BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
    }

    void UpdateRetryStatus(CurrencyType currency)
    {
        if (currency == CurrencyType.TICKET_CURRENCY)
        {
            // Exactly one of the two widgets shows: off with zero tickets, on with one or more.
            NGUITools.SetActive(wdStartOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) < 1);
            NGUITools.SetActive(wdStartOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0);
        }
    }

    public void GoToLeaderboard()
    {
		ManagerChallenge.instance.GoToLeaderboard(chInfo.challengeID);
    }
}
