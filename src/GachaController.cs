using UnityEngine;
using System.Collections;
using System;
using DraraVia;
using System.Collections.Generic;

public delegate void FreeGachaClaimed();

public class GachaController : MonoBehaviour {

    #region Attributes

    public static event FreeGachaClaimed OnFreeGachaClaimed;

    /// <summary>
    /// atributo de list de la recompensa obtenida en el gatcha
    /// </summary>
    [Header("Gacha Prize")]
    private List<Prize> prizesWined;

    /// <summary>
    /// Componente que tiene la funcionalidad de animar la selección de items
    /// </summary>
    public AutoScroll autoScroll;

    private int centerIndex;

    #region Tiempos
    /// <summary>
    /// atributos de tiempo de la animación de la recompensa
    /// </summary>
    [Header("Tiempos")]
    public float timeRewardShow;

    /// <summary>
    /// Tiempo de la animación del automatico
    /// </summary>
    public float timeAutoShow;
    #endregion

    /// <summary>
    /// Prefab con el prefab del item de premio
    /// </summary>
    public GameObject prefabGachaReward;

    /// <summary>
    /// Grid de la recompensas del Gacha
    /// </summary>
    public UIGrid gridGachaRewards;

    private List<Transform> childList;

    /// <summary>
    /// GUI Component para el control del GUI de la caja del gacha
    /// </summary>
    public BoxAnimation boxAnimation;

    #region Widgets
    /// <summary>
    /// Atributos con los widgets del gacha de la recompensa
    /// </summary>
    [Header("Wdigets")]
    public UIWidget wdGachaMain;
    public UIWidget wdGachaRewards;
    public UIWidget wdFinishElements;
    public UIWidget wdBoxAnimation;

    /// <summary>
    /// botones de gacha free y gacha con Gemas
    /// </summary>
    [Header("Buttons")]
    public UIWidget wdFreeButton;
    public UIWidget wdPayButton;

    /// <summary>
    /// Variable que indica el tiempo que queda para t'omar la recompensa
    /// </summary>
    [Header("Precio")]
    public UILabel lbAmount;
    public UILabel lbAmountAgain;
    #endregion

    #region Time

    /// <summary>
    /// label que muestra el cronometro del gacha
    /// </summary>
    [Header("Crono")]
    public UILabel lbCrono;

    #endregion

    /// <summary>
    /// Atributos del gacha de transiciones
    /// </summary>
    [Header("Gacha Transition Effects")]

    /// <summary>
    /// Elementos en pantalla
    /// </summary>
    private int elements;

    /// <summary>
    /// Grid donde se cargaaran los parentPrizes
    /// </summary>
    public UIGrid parentPrizes;

    /// <summary>
    /// Transform del primer elemento utilizada para mostrar los items del giro
    /// </summary>
    public GameObject firstPosition;

    /// <summary>
    /// GUI component del item que primero se calcula cuando llega al limite dercho
    /// </summary>
    public GUIWdGachaItem lastItemReloadRight;

    /// <summary>
    /// GUI component del item que primero se calcula cuando llega al limite izquierdo
    /// </summary>
    public GUIWdGachaItem lastItemReloadLeft;

    /// <summary>
    /// Los tiles en pantalla con el GUIWdRouletteInfo
    /// </summary>
    public GUIWdGachaItem[] itemPrizes;

    /// <summary>
    /// Referencias a indices de los premios en los tiles.
    /// </summary>
    private int indexDown;

    /// <summary>
    /// Lista con los premios a elejir en el giro
    /// </summary>
    private List<Prize> premios;

    /// <summary>
    /// Indica la cantidad de items que fueron seleccionados
    /// </summary>
    private int prizesOpened;

    private Transform lastElement;

    private Transform scrollElement;

    private IEnumerator revealCards;

    #endregion

    #region Methods

    #region Unity Methods

    private static GachaController _instance;

    /// <summary>
    /// Found lazily on first access and cached; stays null while no GachaController exists in the
    /// scene.
    /// </summary>
    public static GachaController instance {
        get {
            // si no tengo instancia, la busco
            if (_instance == null) {
                _instance = FindObjectOfType<GachaController>();
            }
            return _instance;
        }
    }

    private void OnEnable() {
        GUIWdGachaItem.OnGachaLimitedReachedLeft += LoadNextTileReachedLeft;
        GUIWdGachaItem.OnGachaLimitedReachedRight += LoadNextTileReachedRight;
        GUIWdGachaItem.OnGachaOpen += OnGachaOpen;
        // ResetAll re-runs when the timer finishes, which swaps the pay button for the free one
        // while the screen is open.
        ManagerGacha.OnGachaAvaliable += ResetAll;
        Singleton<ManagerTime>.instance.CheckInternetPopup();
        ResetAll();
    }

    private void OnDisable() {
        GUIWdGachaItem.OnGachaLimitedReachedLeft -= LoadNextTileReachedLeft;
        GUIWdGachaItem.OnGachaLimitedReachedRight -= LoadNextTileReachedRight;
        GUIWdGachaItem.OnGachaOpen -= OnGachaOpen;
        ManagerGacha.OnGachaAvaliable -= ResetAll;

        // The top bar and back button are restored only outside the GAME scene; inside it the back
        // button action handles leaving.
        if (Singleton<ManagerScenes>.instance != null && Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.GAME) {
            if (GUIWdTopBar.instance != null) {
                GUIWdTopBar.instance.gameObject.SetActive(true);
                // Mostramos el TopBar cuando ya no estamos en gacha
                GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayReverse();
            }

            if (Singleton<BackButton>.instance != null) {
                Singleton<BackButton>.instance.enabled = true;
            }
        }
    }

    // Use this for initialization
    private void Start() {
        Load();
        lbAmount.text = Singleton<EconomyManager>.instance.gachaDAO.GetPrice().amount.ToString( "N0", Singleton<GUIUtils>.instance.ci );
        lbAmountAgain.text = Singleton<EconomyManager>.instance.gachaDAO.GetPrice().amount.ToString( "N0", Singleton<GUIUtils>.instance.ci );
    }

    // Update is called once per frame
    private void Update() {
        // Actualizamos el Cronometro si es que hay
        if (Singleton<ManagerGacha>.instance.chronoController.data.isAvailable) {
            lbCrono.text = "00:00:00";
        } else if (Singleton<ManagerTime>.instance.isInternetAvailable) {
            lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerGacha>.instance.chronoController.data.timeLeft, true);
        } else {
            lbCrono.text = "--:--:--";
        }
    }

    #endregion

    #region Callback methods

    /// <summary>
    /// Método llamado luego de que un usuario clickea el Gacha en la pantalla principal
    /// </summary>
    public void GachaFromMainButton() {
        Debug.Log("GachaController.GachaFromMainButton:::::::::" + Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
        if (Singleton<ManagerGacha>.instance.chronoController.data.isAvailable) {
            MainGachaToBox(true);
            // Raised after MainGachaToBox, so listeners see the timer already reloaded by
            // TakeItem.
            if (OnFreeGachaClaimed != null)
                OnFreeGachaClaimed();
        } else {

            // MainGachaToBoxBuy is handed to billing as the callback, so a paid opening starts
            // only when billing invokes it, not here.
            Singleton<ManagerBilling>.instance.Buy(MainGachaToBoxBuy, Singleton<EconomyManager>.instance.gachaDAO.GetPrice());
        }
    }

    /// <summary>
    /// Cerrar el Gacha
    /// </summary>
    public void CloseGachaButton() {
        ResetAll();
        if (Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME) {
            Singleton<BackButton>.instance.ExecuteBackButtonAction();
        } else {
            GUIWdTopBar.instance.ShowGacha();
        }
    }

    /// <summary>
    /// pick into the scroll the obtained items
    /// </summary>
    private void PickGacha() {
        // DestroyImmediate removes old cards now, so the later GetChildList calls only see the new
        // ones; a deferred Destroy would leave them until the end of the frame.
        foreach (Transform element in this.gridGachaRewards.GetChildList()) {
            DestroyImmediate(element.gameObject);
        }

        centerIndex = 0;
        int count = prizesWined.Count;
        for (int i = 0; i < count; i++) {
            GameObject prize = NGUITools.AddChild(this.gridGachaRewards.gameObject, this.prefabGachaReward);
            GUIWdGachaItem gachaItem = prize.GetComponent<GUIWdGachaItem>();
            // Seteamos el DragScrollView en false para que no se pueda scrollear la
            gachaItem.dragScrollView.enabled = false;
            gachaItem.UpdateInfo(prizesWined[i], false);
            gachaItem.isReward = true;

            // Los items superiores a 0 los mostramos con de escala disminuída
            if (i > 0) {
                prize.GetComponent<BoxCollider2D>().enabled = false;
                prize.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
            }
        }
        childList = gridGachaRewards.GetChildList();
        gridGachaRewards.Reposition();

        // Empezamos a centrar los objetos luego de este frame
        CenterCard(gridGachaRewards.GetChildList()[0].GetComponent<GUIWdGachaItem>());
        NGUITools.SetActive(this.wdFinishElements.gameObject, false);
        // Reset here because OnGachaOpen compares this count with the number of prizes.
        prizesOpened = 0;
    }

    private void CloseGacha() {
        Singleton<ManagerGacha>.instance.CloseGacha();
    }

    /// <summary>
    /// Método Call Back de Gacha item cuando se hace click en él.
    /// </summary>
    private void OnGachaOpen() {
        prizesOpened++;

        // Si ya aparecieron los items superiores mostramos los botones
        if (prizesOpened == this.prizesWined.Count) {
            NGUITools.SetActive(this.wdFinishElements.gameObject, true);
            Singleton<BackButton>.instance.enabled = true;
            GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayReverse();
        }
    }

    #endregion

    #region Load && GachaItems

    /// <summary>
    /// Load the premios for the gacha and reset it in the last one
    /// </summary>
    private void Load() {
        foreach (Transform element in this.parentPrizes.GetChildList()) {
            DestroyImmediate(element.gameObject);
        }

        // One tile per possible prize. An empty premios makes itemPrizes[0] throw below. Start
        // relies on premios having been filled by ResetAll in OnEnable, which runs first.
        elements = premios.Count;
        itemPrizes = new GUIWdGachaItem[elements];
        indexDown = 0;

        for (int i = 0; i < elements; i++) {
            if (premios.Count <= indexDown) {
                break;
            }
            Prize prize = premios[indexDown];
            GameObject selection = NGUITools.AddChild(this.parentPrizes.gameObject, this.prefabGachaReward);
            GUIWdGachaItem gachaItem = selection.GetComponent<GUIWdGachaItem>();
            gachaItem.UpdateInfo(prize, true);
            gachaItem.tweenRotationDown.PlayForward();
            itemPrizes[i] = gachaItem;
            if (i > 0) {
                selection.transform.position = itemPrizes[i - 1].separationMarginRight.transform.position;
            } else if (firstPosition) {
                selection.transform.position = firstPosition.transform.position;
            }
            indexDown++;
        }
        lastItemReloadLeft = itemPrizes[0];
        lastItemReloadRight = itemPrizes[elements - 1];
    }

    /// <summary>
    /// Load de next tile in the posiblePrizes
    /// </summary>
    /// <param name="gachaItem">Gacha item.</param>
    private void LoadNextTileReachedLeft(GUIWdGachaItem gachaItem) {
        // The tile that left on the left side is moved past the rightmost tile and reused.
        // indexDown walks premios circularly: with 5 prizes, Load leaves it at 5, so the first
        // left reload wraps to premios[0].
        gachaItem.gameObject.transform.position = itemPrizes[(elements - 1)].separationMarginRight.transform.position;
        indexDown++;
        if (indexDown >= premios.Count) {
            indexDown = 0;
        }
        gachaItem.UpdateInfo(premios[indexDown], true);

        // Shifts the array so itemPrizes stays ordered left to right, with the recycled tile at
        // the last slot.
        for (int i = 0; i < (elements - 1); i++) {
            itemPrizes[i] = itemPrizes[i + 1];
        }

        itemPrizes[elements - 1] = gachaItem;
        lastItemReloadLeft = itemPrizes[0];
        lastItemReloadRight = itemPrizes[elements - 1];
    }

    private void LoadNextTileReachedRight(GUIWdGachaItem gachaItem) {
        gachaItem.gameObject.transform.position = itemPrizes[0].separationMarginLeft.transform.position;

        // Walks premios backwards and wraps. With 5 prizes and indexDown at 5 after Load, the
        // first right reload shows premios[4].
        indexDown--;
        if (indexDown < 0) {
            indexDown = premios.Count - 1;
        }
        gachaItem.UpdateInfo(premios[indexDown], true);

        // Mirror of the left case: entries shift right and the recycled tile becomes slot 0.
        for (int i = (elements - 1); i > 0; i--) {
            itemPrizes[i] = itemPrizes[i - 1];
        }

        itemPrizes[0] = gachaItem;
        lastItemReloadLeft = itemPrizes[0];
        lastItemReloadRight = itemPrizes[elements - 1];
    }

    #endregion

    #region Transition Effect Methods

    /// <summary>
    /// transitions between elements
    /// </summary>
    public void MainGachaToBox(bool isFree = false) {
        Singleton<BackButton>.instance.enabled = false;
        GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayForward();
        this.wdGachaMain.GetComponent<TweenAlpha>().PlayForward();
        NGUITools.SetActive(this.wdBoxAnimation.gameObject, true);
        this.wdBoxAnimation.GetComponent<TweenAlpha>().PlayForward();
        this.boxAnimation.StartAnimation();

        //Take the item;
        if (isFree) {
            // Only a free opening restarts the cooldown. It runs before the prizes are fetched, so
            // the free box counts as spent even if a later line throws.
            Singleton<ManagerGacha>.instance.TakeItem();
        }

        this.prizesWined = Singleton<EconomyManager>.instance.gachaDAO.GetGachaPrizes();
        if (isFree) {
            // The analytics call reads prizesWined[0] to [4], so GetGachaPrizes must return at
            // least five prizes or this throws. In the free case this happens after TakeItem has
            // already reloaded the timer.
            Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.FREE, prizesWined[0].currencyType.ToString(), prizesWined[1].currencyType.ToString(), prizesWined[2].currencyType.ToString(), prizesWined[3].currencyType.ToString(), prizesWined[4].currencyType.ToString());
        } else {

            Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.PAID, prizesWined[0].currencyType.ToString(), prizesWined[1].currencyType.ToString(), prizesWined[2].currencyType.ToString(), prizesWined[3].currencyType.ToString(), prizesWined[4].currencyType.ToString());
        }
    }

    private void MainGachaToBoxBuy() {
        Debug.Log("====================GachaController.MainGachaToBoxBuy=================");
        MainGachaToBox(false);
    }

    public void ResetMainGacha() {
        NGUITools.SetActive(this.wdGachaMain.gameObject, false);
        this.wdGachaMain.alpha = 1;
        this.wdGachaMain.GetComponent<TweenAlpha>().ResetToBeginning();
        this.wdGachaMain.GetComponent<TweenAlpha>().enabled = false;
    }

    public void BoxToCards() {
        NGUITools.SetActive(this.wdGachaRewards.gameObject, true);
        this.wdGachaRewards.GetComponent<TweenAlpha>().PlayForward();
        this.wdBoxAnimation.GetComponent<TweenAlpha>().PlayReverse();

        this.PickGacha();
        revealCards = RevealAllCards();
        StartCoroutine(revealCards);
    }

    public void ResetBox() {
        this.autoScroll.enabled = false;
        NGUITools.SetActive(this.wdBoxAnimation.gameObject, false);
        this.wdBoxAnimation.alpha = 0;
        this.wdBoxAnimation.GetComponent<TweenAlpha>().ResetToBeginning();
    }

    public void OpenAgainButton() {
        Debug.Log("GachaController.OpenAgainButton====================");
        Singleton<ManagerBilling>.instance.Buy(OpenAgainAfterBuy, Singleton<EconomyManager>.instance.gachaDAO.GetPrice());
    }

    /// <summary>
    /// The rewards, main and box widgets are reset before the box animation restarts, so no tween
    /// state carries over from the previous opening.
    /// </summary>
    private void OpenAgainAfterBuy() {
        Debug.Log("==========GachaController.OpenAgainAfterBuy=====================");
        this.ResetRewards();
        this.ResetMainGacha();
        this.ResetBox();

        NGUITools.SetActive(this.wdBoxAnimation.gameObject, true);
        this.wdBoxAnimation.GetComponent<TweenAlpha>().PlayForward();
        this.boxAnimation.StartAnimation();
        GUIWdTopBar.instance.gameObject.GetComponent<TweenAlpha>().PlayForward();
        Singleton<BackButton>.instance.enabled = false;
        this.prizesWined = Singleton<EconomyManager>.instance.gachaDAO.GetGachaPrizes();
        // Reopening is always reported as paid and also needs at least five prizes.
        Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.PAID, prizesWined[0].currencyType.ToString(), prizesWined[1].currencyType.ToString(), prizesWined[2].currencyType.ToString(), prizesWined[3].currencyType.ToString(), prizesWined[4].currencyType.ToString());

    }

    public void ResetRewards() {
        NGUITools.SetActive(this.wdGachaRewards.gameObject, false);
        this.wdGachaRewards.alpha = 0;
        this.wdGachaRewards.GetComponent<TweenAlpha>().ResetToBeginning();
    }

    public void ResetAll() {
        premios = Singleton<EconomyManager>.instance.gachaDAO.GetGachaPosiblePrizes();
        this.ResetMainGacha();
        this.ResetBox();
        this.ResetRewards();
        this.autoScroll.enabled = false;
        // Stops any card reveal still running so it cannot act on the reset widgets.
        if (revealCards != null) {
            this.StopCoroutine(revealCards);
            revealCards = null;
        }

        NGUITools.SetActive(this.wdGachaMain.gameObject, true);

        // Exactly one of the free and pay buttons is visible, depending on the timer.
        NGUITools.SetActive(this.wdFreeButton.gameObject, Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
        NGUITools.SetActive(this.wdPayButton.gameObject, !Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
    }

    #endregion

    /// <summary>
    /// Este metodo se lanzara mientras se scrolle el grid.
    /// </summary>
    public void CenterCard(GUIWdGachaItem gachaItem) {
        // Once every card has been centered, dragging is enabled on all of them and the view
        // settles on the third card, so at least three cards are needed. StopAllCoroutines also
        // ends RevealAllCards.
        if (centerIndex >= childList.Count) {
            // Activamos el drag en todos los childs
            foreach (Transform child in childList) {
                child.GetComponent<GUIWdGachaItem>().dragScrollView.enabled = true;
            }

            //Desactivamos el tween position
            this.scrollElement.GetComponent<GUIWdGachaItem>().tweenPosition.enabled = false;
            CenterNoIndex(childList[2]);
            childList[2].GetComponent<BoxCollider2D>().enabled = true;
            StopAllCoroutines();
            return;
        }

        scrollElement = childList[centerIndex].transform;

        CenterNoIndex(scrollElement);
        var scrollGacha = scrollElement.GetComponent<GUIWdGachaItem>();
        scrollGacha.boxCollider.enabled = true;

        NGUITools.SetActive(scrollGacha.spShadowFaceDown.gameObject, true);
        NGUITools.SetActive(scrollGacha.spFade.gameObject, false);
        scrollGacha.tweenPosition.PlayForward();
        scrollGacha.tweenScale.PlayForward();

        // Resets the previously centered card's tween so only the current card is moving.
        if (this.lastElement) {
            var lastElementGacha = lastElement.GetComponent<GUIWdGachaItem>();
            lastElementGacha.tweenPosition.ResetToBeginning();
            lastElementGacha.tweenPosition.enabled = false;
        }
        lastElement = scrollElement;
        centerIndex++;
    }

    /// <summary>
    /// Método para centrar el grid sin ningún parámetro
    /// </summary>
    /// <param name="element">Element.</param>
    public void CenterNoIndex(Transform element) {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(element.gameObject);
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None) {
            UIScrollView scrollView = panel.GetComponent<UIScrollView>();
            // Negating the element's local point in the panel gives the panel offset that brings
            // the element to the centre; an axis the scroll view cannot move on keeps its current
            // value.
            Vector3 targetPos = -panel.cachedTransform.InverseTransformPoint(element.position);
            // movimiento restringido
            if (!scrollView.canMoveHorizontally) {
                targetPos.x = panel.cachedTransform.localPosition.x;
            }
            // movimiento restringido
            if (!scrollView.canMoveVertically) targetPos.y = panel.cachedTransform.localPosition.y;

            SpringPanel.Begin(panel.cachedGameObject, targetPos, 6f);
        }
    }

    #region Coroutines

    /// <summary>
    /// Reveal all the gachas recursivly
    /// </summary>
    IEnumerator RevealAllCards() {
        // Shows each card still in the INIT state, waiting timeRewardShow seconds between cards.
        // Cards already shown are skipped without a wait.
        foreach (Transform child in childList) {
            // Si todavía falta SHOW la configuramos
            var item = child.GetComponent<GUIWdGachaItem>();
            if (item.currentState == ItemState.INIT) {
                item.ShowAnimated();
                yield return new WaitForSeconds(this.timeRewardShow);
            }
        }
        ResetMainGacha();
        BoxToCards();
    }

    #endregion

    #endregion


}
