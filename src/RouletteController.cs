/*
 * Drives the roulette strip. Five prize tiles slide across the panel, and when a tile passes an
 * edge it moves to the opposite end and takes the next prize, so a short row shows an endless
 * list. LoadBasica builds a shuffled prize list, lays out the tiles and restores any pending
 * prize. TirarRuleta picks the winner by weight, stores it through ManagerRoulette and speeds the
 * strip up; ParaRuleta slows it and counts down to the tile that will carry the winner. Claim and
 * DoubleClaimAfterVideo restart the roulette timer, then give the prize once or twice and clear
 * it. Speed changes are sent out through the static OnUpdateSpeed event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RouletteController : MonoBehaviour
{
    #region DELEGATES
    public delegate void RouletteClaimed();
    public delegate void TroughtFreeRoulleteCallBack();
    public delegate void TroughtPayRoulleteCallBack();
    public delegate void TroughtRoulleteEnableStopCallBack();
    public delegate void StopRoulleteCallBack();
    public delegate void PrizeTakedCallBack(Prize prize);
    public delegate void ActiveButtonsCallBack();
    public delegate void UpdateSpeedCallBack(float speed, bool preview);
    #endregion

    #region EVENTS
    public static event RouletteClaimed OnRouletteClaimed;
    public static event TroughtFreeRoulleteCallBack OnTroughtFreeRoullete;
    public static event TroughtPayRoulleteCallBack OnTroughtPayRoullete;
    public static event TroughtRoulleteEnableStopCallBack OnTroughtRoulleteEnableStop;
    public static event StopRoulleteCallBack OnStopRoullete;
    public static event PrizeTakedCallBack OnPrizeTaked;
    public static event ActiveButtonsCallBack OnActiveButtons;
    public static event UpdateSpeedCallBack OnUpdateSpeed;
    #endregion

    #region FIELDS
    /// <summary>
    /// Sent through OnUpdateSpeed for the 2 s fast phase of a spin; speedSmooth is used for the 0.3
    /// s start-up and after a stop request.
    /// </summary>
    [SerializeField]
    public float speedHigh = 5f;
    [SerializeField]
    public float speedSmooth = 0.2f;
    /// <summary>
    /// Prize list the strip cycles through. load sets it, and OnApplicationFocus and RewardFailed
    /// reuse it to rebuild the strip.
    /// </summary>
    private List<Prize> premios;
    private string TAG = "RouletteController";
    #endregion

    #region PUBLIC FIELDS
    public GameObject prefab;
    public GameObject parentPrizes;
    public GameObject[] positions;
    public GUIWdRouletteInfo lastItemReloadRight;
    public GUIWdRouletteInfo lastItemReloadLeft;
    public GUIWdRouletteInfo[] itemPrizes;
    public UIWidget center;
    public UIGrid uiGrid;
    /// <summary>
    /// Index in premios of the prize last placed on a tile, wrapped at both ends; right after load
    /// it equals the number of tiles.
    /// </summary>
    int indexDown;
    /// <summary>
    /// Set by ParaRuleta. While it is true, every tile recycled to the right end decrements
    /// itemToWin.
    /// </summary>
    bool mustStop;
    /// <summary>
    /// ParaRuleta sets this to 3. The recycle that brings it to 0 receives premioGanador; later
    /// recycles take it below zero and get ordinary prizes.
    /// </summary>
    int itemToWin;
    public Prize premioGanador;
    /// <summary>
    /// Last speed sent, so regaining focus can resume the current phase of the spin.
    /// </summary>
    float lastSpeed;
    private GUIWdTopBar guiWdTopBar;
    /// <summary>
    /// Set once a prize reaches the centre or a pending prize is restored; from then on focus
    /// changes are ignored.
    /// </summary>
    private bool claimed;
    #endregion

    void OnEnable()
    {
        GUIWdRouletteInfo.OnRouletteLimitedReachedLeft += LoadNextTileReachedLeft;
        GUIWdRouletteInfo.OnRouletteLimitedReachedRight += LoadNextTileReachedRight;
        GUIWdRouletteInfo.OnRouletteCenterPrizeReached += CenterPrizeReached;
        ManagerAds.OnAdsFailed += RewardFailed;
    }

    void OnDisable()
    {
        GUIWdRouletteInfo.OnRouletteLimitedReachedLeft -= LoadNextTileReachedLeft;
        GUIWdRouletteInfo.OnRouletteLimitedReachedRight -= LoadNextTileReachedRight;
        GUIWdRouletteInfo.OnRouletteCenterPrizeReached -= CenterPrizeReached;
        ManagerAds.OnAdsFailed -= RewardFailed;
        if (guiWdTopBar)
        {
            NGUITools.SetActive(guiWdTopBar.gameObject, true);
        }
        Singleton<ManagerAudio>.instance.effectsAudioController.RouletteBucleStop() ;
    }

    /// <summary>
    /// Envía un preview de la velocidad mínima al controlador cuando se cambia de aplicación o se pulsa el botón Home para inducir al giro en el giro de la rueleta.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        // After a prize has landed the strip speed is already 0, so nothing is paused or rebuilt.
        if (claimed)
        {
            return;
        }
        if (!hasFocus)
        {
            if (OnUpdateSpeed != null)
            {
                OnUpdateSpeed(0f, true);
            }
        }
        else
        {
            // Al volver nos aseguramos que está cargada
            load(this.premios);
            if (OnUpdateSpeed != null)
            {
                OnUpdateSpeed(lastSpeed, false);
            }
            // Rebuilding in load drops any winner tile already placed, so a pending stop is issued
            // again: ParaRuleta resets itemToWin to 3 and the winner is inserted once more.
            if (mustStop)
            {
                ParaRuleta();
            }
        }
    }

    private void RewardFailed()
    {
        load(this.premios);
    }

    public void LoadBasica()
    {
        // load must come before Init, because Init writes the pending prize onto the tile in slot
        // 2.
        load(this.createPrizes());
        Init();
    }

    /// <summary>
    /// Rebuilds the strip from scratch. The old tiles are destroyed, then one tile per position is
    /// filled with premios in order. premios must hold at least positions.Length entries, because
    /// indexDown is not wrapped here.
    /// </summary>
    private void load(List<Prize> premios)
    {
        this.premios = premios;
        this.lastItemReloadRight = null;
        this.lastItemReloadLeft = null;

        // Destrucción de la hoja de ruta pasada
        GUIWdRouletteInfo[] items = this.parentPrizes.GetComponentsInChildren<GUIWdRouletteInfo>();
        foreach (GUIWdRouletteInfo item in items)
        {
            DestroyImmediate(item.gameObject);
        }

        this.indexDown = 0;
        // The shifting code uses slots 0 to 4, with slot 2 as the centre, so positions is expected
        // to hold five entries.
        this.itemPrizes = new GUIWdRouletteInfo[this.positions.Length];

        for (int position = 0; position < this.positions.Length; position++)
        {
            Prize prize = this.premios[this.indexDown];
            // Each tile is created at the first position, moved under parentPrizes and then placed
            // at the previous tile's right margin, which chains the row from left to right.
            GameObject prizeInstance = NGUITools.AddChild(this.positions[0], this.prefab);
            prizeInstance.transform.SetParent(this.parentPrizes.transform);

            GUIWdRouletteInfo itemRoulette = prizeInstance.GetComponent<GUIWdRouletteInfo>();
            itemRoulette.UpdateInfo(prize, false, this.center);
            this.itemPrizes[position] = itemRoulette;
            if (position > 0)
            {
                itemRoulette.gameObject.transform.position = this.itemPrizes[position - 1].separationMarginRight.transform.position;
            }
            this.indexDown++;
        }

        this.lastItemReloadLeft = this.itemPrizes[0];
        this.lastItemReloadRight = this.itemPrizes[4];
    }

    private void Init()
    {
        // The top bar is looked up here, hidden while the wheel spins, and shown again on Claim or
        // OnDisable.
        this.guiWdTopBar = FindObjectOfType<GUIWdTopBar>();
        // id = 0 Cuando no hay premios por cobrar
        if (ManagerRoulette.instance.prizeNotClaimed != null && ManagerRoulette.instance.prizeNotClaimed.id > 0)
        {
            this.premioGanador = ManagerRoulette.instance.prizeNotClaimed;
            // Puts the panel straight into the landed state: speed 0, the win sound, claimed set,
            // and OnPrizeTaked raised with the restored prize.
            this.CenterPrizeReached();

            GUIWdRouletteInfo itemRoulette = this.itemPrizes[2].GetComponent<GUIWdRouletteInfo>();
            itemRoulette.UpdateInfo(ManagerRoulette.instance.prizeNotClaimed, true, this.center);
            NGUITools.SetActive(itemRoulette.spPieceBorderWin.gameObject, false);
        }
    }

    void LoadNextTileReachedLeft(GUIWdRouletteInfo guiWdRouletteInfo)
    {
        // A tile that left on the left side is moved past the rightmost tile.
        guiWdRouletteInfo.gameObject.transform.position = this.itemPrizes[4].separationMarginRight.transform.position;

        if (this.mustStop)
        {
            this.itemToWin--;
        }
        // Example: after ParaRuleta sets itemToWin to 3, the next two recycled tiles get ordinary
        // prizes (at 2, then 1), and the third, at 0, gets premioGanador, which then travels from
        // slot 4 toward the centre.
        if (this.mustStop && this.itemToWin == 0)
        {
            guiWdRouletteInfo.UpdateInfo(this.premioGanador, true, this.center);
        }
        else
        {
            this.indexDown++;
            if (this.indexDown >= this.premios.Count)
            {
                this.indexDown = 0;
            }
            guiWdRouletteInfo.UpdateInfo(this.premios[this.indexDown], false, this.center);
        }
        // Slots shift left, so index 0 stays the leftmost tile and index 4 the rightmost.
        this.itemPrizes[0] = this.itemPrizes[1];
        this.itemPrizes[1] = this.itemPrizes[2];
        this.itemPrizes[2] = this.itemPrizes[3];
        this.itemPrizes[3] = this.itemPrizes[4];
        this.itemPrizes[4] = guiWdRouletteInfo;

        this.lastItemReloadLeft = this.itemPrizes[0];
        this.lastItemReloadRight = this.itemPrizes[4];
    }

    void LoadNextTileReachedRight(GUIWdRouletteInfo guiWdRouletteInfo)
    {
        // Reverse direction: the tile moves before the leftmost one and gets the previous prize,
        // wrapping from 0 to the last index. The winner is never inserted on this side.
        guiWdRouletteInfo.gameObject.transform.position = this.itemPrizes[0].separationMarginLeft.transform.position;

        this.indexDown--;
        if (this.indexDown < 0)
        {
            this.indexDown = this.premios.Count - 1;
        }
        guiWdRouletteInfo.UpdateInfo(this.premios[this.indexDown], false, this.center);
        this.itemPrizes[4] = this.itemPrizes[3];
        this.itemPrizes[3] = this.itemPrizes[2];
        this.itemPrizes[2] = this.itemPrizes[1];
        this.itemPrizes[1] = this.itemPrizes[0];
        this.itemPrizes[0] = guiWdRouletteInfo;

        this.lastItemReloadLeft = this.itemPrizes[0];
        this.lastItemReloadRight = this.itemPrizes[4];
    }

    void CenterPrizeReached()
    {
        // A zero preview halts the strip, and lastSpeed is zeroed too so that no later resume
        // restarts it.
        if (OnUpdateSpeed != null)
        {
            OnUpdateSpeed(0f, true);
        }
        this.lastSpeed = 0f;

        Singleton<GUIAudioController>.instance.effectsAudioController.PlayRouletteWin();
        claimed = true;
        if (OnPrizeTaked != null)
        {
            OnPrizeTaked(this.premioGanador);
        }
    }

    void TirarRuleta(bool isPay)
    {
        if (this.guiWdTopBar)
        {
            NGUITools.SetActive(this.guiWdTopBar.gameObject, false);
        }

        ManagerAudio.instance.GetComponent<GUIAudioController>().effectsAudioController.PlayRouletteIn();

        // The winner is chosen before the strip starts and saved at once, so a restart during the
        // animation brings it back through Init as a pending prize.
        int index = this.GetPrize();
        this.premioGanador = this.premios[index];
        ManagerRoulette.instance.SetPrizeWinned(this.premioGanador);

        // isPay only selects which event is raised; the spin itself is the same either way.
        if (isPay)
        {
            if (OnTroughtPayRoullete != null)
                OnTroughtPayRoullete();
        }
        else
        {
            if (OnTroughtFreeRoullete != null)
                OnTroughtFreeRoullete();
        }
        this.StartCoroutine(MoveControllerToStart());
    }

    public void TirarRuletaGratis()
    {
        this.TirarRuleta(false);
    }

    /// <summary>
    /// Invocado al pulsar el botón claim de la ruleta, lo que provoca que el premio se entregue y cualquier premio almacenado se borre.
    /// Provoca que el botón de la ruleta en la pantalla principal se rehabilite (vuelve a contar el tiempo) y que analítica mande el evento.
    /// </summary>
    public void Claim()
    {
        ManagerRoulette.instance.TakeRoulette();
        ///  Se recupeta cada vez que se enseña la ruleta
        if (this.guiWdTopBar)
        {
            NGUITools.SetActive(this.guiWdTopBar.gameObject, true);
        }

        if (OnRouletteClaimed != null)
        {
            OnRouletteClaimed();
        }

        if (OnActiveButtons != null)
            OnActiveButtons();

        /// Mando la analitica de que has cogido el premio original
        ManagerAnalitycs.instance.RouletteClaim(premioGanador.amount,Analitycs_ROULETTE_TYPE.FREE);

        // The base amount is given once. The coroutine hands it out after a short delay and then
        // clears the pending prize.
        this.StartCoroutine(GiveRewardCoroutine(false));
    }

    public void DoubleClaim() {
        // DoubleClaimAfterVideo runs only when the rewarded video finishes; a failed ad reloads the
        // strip instead.
        Singleton<ManagerAds>.instance.LoadVideoReward(DoubleClaimAfterVideo);
    }

    /// <summary>
    /// Damos el premio original o el doble y se borra el premio que estaba pendiente ya que todos han sido dados.
    /// </summary>
    /// <param name="isDouble"></param>
    /// <returns></returns>
    IEnumerator GiveRewardCoroutine(bool isDouble)
    {
        Logger.Log(TAG, "GiveRewardCoroutine");
        // Each Give is preceded by a 0.1 s wait taken from CoroutineUtil.WaitForUnscaledSeconds.
        yield return this.StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.1f));

        this.premioGanador.Give();

        if (isDouble) {
            Logger.Log(TAG, "GiveRewardCoroutine double");
            yield return this.StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.1f));

            this.premioGanador.Give();
        }

        // Clearing both the local and the saved copy removes the stored pending prize, so the next
        // Init does not restore it after a restart.
        this.premioGanador = null;
        ManagerRoulette.instance.SetPrizeWinned(null);

        yield break;
    }

    /// <summary>
    /// Duplica el premio
    /// </summary>
    private void DoubleClaimAfterVideo() {
        Logger.Log(TAG, "Giving double claim");
        ManagerRoulette.instance.TakeRoulette();

        Logger.Log(TAG, "Changing UI");
        if (this.guiWdTopBar) {
            NGUITools.SetActive(this.guiWdTopBar.gameObject, true);
        }

        if (OnRouletteClaimed != null) {
            OnRouletteClaimed();
        }

        if (OnActiveButtons != null) {
            OnActiveButtons();
        }

        Logger.Log(TAG, "Sending analitycs");
        // Example: a prize of amount 50 is reported as 50 for the video and 100 for the claim, and
        // GiveRewardCoroutine(true) calls Give twice.
        ManagerAnalitycs.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.ROULETTE_X2, this.premioGanador.amount);
        ManagerAnalitycs.instance.RouletteClaim(this.premioGanador.amount * 2, Analitycs_ROULETTE_TYPE.VIDEO);

        Logger.Log(TAG, "Giving reward double");
        this.StartCoroutine(this.GiveRewardCoroutine(true));
    }

    IEnumerator MoveControllerToStart()
    {
        // Timeline of a spin: speedSmooth for 0.3 s, speedHigh for 2 s, then
        // OnTroughtRoulleteEnableStop about 2.3 s after TirarRuleta. lastSpeed follows each step
        // so that regaining focus resumes the right speed.
        if (OnUpdateSpeed != null)
        {
            OnUpdateSpeed(this.speedSmooth, false);
        }
        this.lastSpeed = this.speedSmooth;

        yield return this.StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.3f));

        if (OnUpdateSpeed != null)
        {
            OnUpdateSpeed(this.speedHigh, false);
        }
        this.lastSpeed = this.speedHigh;

        yield return this.StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(2f));

        if (OnTroughtRoulleteEnableStop != null)
            OnTroughtRoulleteEnableStop();
    }

    IEnumerator MoveControllerToStop()
    {
        yield return this.StartCoroutine(CoroutineUtil.WaitForUnscaledSeconds(0.02f));
        //Velocidad smooth al final
        if (OnUpdateSpeed != null)
        {
            // The strip keeps moving at speedSmooth until the winner tile reaches the centre and
            // CenterPrizeReached sets the speed to 0.
            OnUpdateSpeed(this.speedSmooth, false);
        }
        this.lastSpeed = this.speedSmooth;
    }

    public void ParaRuleta()
    {
        ManagerAudio.instance.GetComponent<GUIAudioController>().effectsAudioController.PlayRouletteOut();
        this.StartCoroutine(this.MoveControllerToStop());
        this.mustStop = true;
        // A value of 3 means the third tile recycled to the right end from now on carries the
        // winner.
        this.itemToWin = 3;
        if (OnStopRoullete != null)
            OnStopRoullete();
    }

    private int GetPrize()
    {
        float[] weigths = new float[this.premios.Count];
        for (int index = 0; index < this.premios.Count; index++)
        {
            // Copies added by createPrizes are the same object, so FindAll counts them. Example: a
            // prize of weight 10 listed twice gives 10 / 2 = 5 to each place, 10 in total, the
            // same as if it were listed once.
            weigths[index] = this.premios[index].weight / this.premios.FindAll(x => x == this.premios[index]).Count;
        }
        // Weights are relative; the chosen index is taken from the same list that the strip
        // displays, where a prize shown twice has its weight split between its two places.
        return AxesRandom.RandomByFrecuency(weigths);
    }

    /// <summary>
    /// Cached shuffled list. It is built only while null or empty, so every later LoadBasica reuses
    /// the same order.
    /// </summary>
    private List<Prize> premiosAux;
    /// <summary>
    /// Esto es un workaround que no repite premioa consectivos a traves de la clase Random lo que se da un timepo de panico innecesario
    /// </summary>
    /// <returns></returns>
    private List<Prize> createPrizes()
    {
        if (premiosAux == null || premiosAux.Count == 0)
        {
            List<Prize> prizes = new List<Prize>();
            this.premiosAux = new List<Prize>();
            prizes.AddRange(Singleton<EconomyManager>.instance.rouletteDAO.GetPrizes());
            for (int index = 0, countPremios = prizes.Count; index < countPremios; index++)
            {
                // Each prize from the economy data is added AxesRandom.Range(1, 3) times, always
                // as the same object reference.
                int copies = AxesRandom.Range(1, 3);
                for (int copy = 0; copy < copies; copy++)
                {
                    this.premiosAux.Add(prizes[index]);
                }
            }
            // Each entry draws its random key once, so the order is a consistent shuffle; it is only
            // used to vary the display order.
            premiosAux = premiosAux.OrderBy(x => UnityEngine.Random.value).ToList();
        }
        return this.premiosAux;
    }
}
