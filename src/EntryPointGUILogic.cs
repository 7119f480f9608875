/*
 * Backs the challenge start panel. EntryPointBehaviour passes it the ChallengeInfo and car ID, and
 * StartChallenge charges tickets through ManagerBilling with a purchase callback. When the
 * challenge needs an unlocked car other than the selected one, the callback selects that car and
 * loads the main game scene with the challenge marked as pending. Otherwise, _startChallenge
 * removes free-mode additive content, disables the back button and loads the challenge through
 * ChallengeEntryPointController. flagOneTime blocks repeat purchases until a callback clears it.
 */
using UnityEngine;

public class EntryPointGUILogic : MonoBehaviour
{
    [HideInInspector]
    public EntryPointBehaviour currentEntryPoint;
    private GameObject scenario;
    protected ChallengeInfo challengeInfo;

    public GUIWdChallengeEntryInfo GUIChallengeEntry;
    public UILabel lbMaxScore;

    private ChallengeInfo chInfo;
    private int carId;

    private bool flagOneTime;

    /// <summary>
    /// Registers this instance with ManagerChallenge on Awake, so the panel that awoke last is the
    /// one the manager holds.
    /// </summary>
    private void Awake()
    {
        Singleton<ManagerChallenge>.instance.startChallengePanel = this;
    }

    public void StartChallenge()
    {
        Debug.Log("EntryPointGUILogic.StartChallenge");

        YAdsController.ShowFullVideo(5, "任务开始 弹出全屏视频 100%");
        if (currentEntryPoint != null)
        {
            // A positive carId that differs from the selected car means the challenge needs a
            // specific car. A value of 0, or the -1 sent in debug mode, skips this branch.
            if (carId > 0 && (carId != Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID))
            {
                CarInfo challengeCar = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false);
                // A locked car leads to the deny popup. An unlocked one is bought into only while
                // flagOneTime is false.
                if (challengeCar.IsUnlock() && !flagOneTime)
                {
                    flagOneTime = true;
                    DoPurchase buyChallenge = new DoPurchase(GoChallengeWithAnotherCar);
                    // The price is the ticket count returned by the economy DAO, and
                    // GoChallengeWithAnotherCar is passed as the purchase callback.
                    Price[] prices = new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) };
                    Singleton<ManagerBilling>.instance.Buy(buyChallenge, prices);
                }
                else
                {
                    Singleton<ManagerPopUps>.instance.LaunchCarDeny(carId);
                }
            }
            else if (!flagOneTime)
            {
				// flagOneTime is set only when the ticket balance is above zero, so with no
				// tickets the purchase can be attempted again.
				if(Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0) {					
					flagOneTime = true;
				}
                DoPurchase buyChallenge = new DoPurchase(_startChallenge);
                Price[] prices = new Price[] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) };
                Singleton<ManagerBilling>.instance.Buy(buyChallenge, prices);
            }
        }
    }

    void GoChallengeWithAnotherCar()
    {
        // enterAChallenge guards both callbacks, so a later callback does nothing once a challenge
        // has been entered.
        if (!Singleton<ManagerChallenge>.instance.enterAChallenge)
        {
            flagOneTime = false;
            Singleton<ManagerChallenge>.instance.enterAChallenge = true;
            Singleton<ManagerScenes>.instance.goToChallenge = true;
            Singleton<ManagerScenes>.instance.challengeInfo = chInfo;
            Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId, false);
            // Only the pending state is set here. ChallengeEntryPointController's OnEnable loads
            // the challenge when it finds goToChallenge and challengeInfo set.
            Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
        }
    }

    public void _startChallenge()
    {
        //Aquí se entra dentro de los datos del challenge
        if (!Singleton<ManagerChallenge>.instance.enterAChallenge)
        {
            //Remueve de la escena del juego los elementos puestos para el aditivo de juego libre.
            Scene2GameLogic.instance.RemoveditiveOnChalengeEnter();

            NGUITools.SetActive(GUIChallengeEntry.wdChallengeEntryInfo.gameObject, false);

            //Esta instrucción la pongo por el momento, pues existe un botón de back sensible que se desprende del singleton globalmente.
            Singleton<BackButton>.instance.enabled = false;

            //Informamos de que estamos entrando dentro de un challenge
            Singleton<ManagerChallenge>.instance.enterAChallenge = true;
            ChallengeEntryPointController.instance.LoadChallenge(this.chInfo);
            this.HideStartChallengePanel();
            // For a non-negative cluster, the marker's position is recorded with identity rotation
            // as the point that CarLifeGuard and RepositionCarOnExitPoint return the car to.
            if (currentEntryPoint.cluster >= 0)
            {
                Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = currentEntryPoint.transform.position;
                Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Quaternion.identity;
            }

            //Este apartado se agrega para que el entrypoint puesto en el scene 1 sepa si puede volver ha comprarse el challenge.
            flagOneTime = false;
        }
    }

    public void InitializeChallengeData(ChallengeInfo chInfo, int carId)
    {
        this.chInfo = chInfo;
        // Stored for StartChallenge, which compares it with the selected car's ID to choose the
        // purchase path.
        this.carId = carId;
        GUIChallengeEntry.GUILogic = this;
        GUIChallengeEntry.SetStartChallengeData(chInfo, carId);
    }

    public void ShowStartChallengePanel()
    {
        if (chInfo != null)
        {
            // Sprint and Radar show the best-time label. Every other type shows the best-score
            // label.
            switch (chInfo.challengeType)
            {
                case ChallengeType.Sprint:
                case ChallengeType.Radar:
                    lbMaxScore.text = Localization.Get("events_best_time");
                    break;
                default:
                    lbMaxScore.text = Localization.Get("events_score_best");
                    break;
            }
        }
        GUIChallengeEntry.ShowStartChallengePanel(true);
    }

    public void HideStartChallengePanel()
    {
        GUIChallengeEntry.ShowStartChallengePanel(false);
    }
}
