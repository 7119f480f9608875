/*
 * Builds the economy half of the first scene's managers object and the popup prefabs those
 * managers hold. AddEconomy adds the economy, offer, billing, store, ad, remote-configuration,
 * rate-us, notification and tracking components to the object it is given. It fills in the offer
 * timers and prices, and gives the billing, store, ads and rate-us managers the prefabs made by
 * the nested Economy builders. Each builder passes a lambda to Engine.BuildPrefab; the lambda
 * creates a root component with Widget children and ties buttons to method names through Button.
 * MainMenu is called separately with an existing main menu controller and adds the wallet, ad and
 * garage widgets under it.
 */
using ADQI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The economy's part of the first scene: the economy data, the wallet and store with their popups,
/// offers and bundles, ads, remote configuration, rate-us and local notifications.
/// </summary>
public static partial class GameScenes
{
    /// <summary>
    /// Every component goes on the one managers object passed in, added in the order written. The
    /// fields set after each AddComponent are filled before the next component is added.
    /// </summary>
    static partial void AddEconomy(GameObject managers)
    {
        managers.AddComponent<EconomyManager>();

        ManagerOffer offers = managers.AddComponent<ManagerOffer>();
        // The first offer gets a timer of 86400 and a single price of 5000 hard currency,
        // replacing whatever cash array the component started with.
        offers.ofertaInicial.time = 86400;
        offers.ofertaInicial.cash = new Price[] { new Price(5000, CurrencyType.HARD_CURRENCY) };
        // Walks the ofertas array that ManagerOffer already holds after AddComponent, so that
        // array must exist by then. Each entry gets a 43200 timer and a price that grows by 4000
        // per slot: index 0 costs 4000, index 1 costs 8000 and index 2 costs 12000.
        for (int i = 0; i < offers.ofertas.Length; i++)
        {
            offers.ofertas[i].time = 43200;
            offers.ofertas[i].cash = new Price[] { new Price(4000 * (i + 1), CurrencyType.HARD_CURRENCY) };
        }
        // The recommended offer gets only a timer; its price stays as the component has it.
        offers.ofertaRecomenda.time = 43200;

        ManagerBilling billing = managers.AddComponent<ManagerBilling>();
        // Billing holds four popup prefabs. The finish and wrong popups come from the same builder
        // and differ only in the flag passed, which picks the root's name and sets its wrong
        // field.
        billing.pnNotifyHC = Economy.NotifyHC();
        billing.pnNotifyCC = Economy.NotifyCC();
        billing.pnPurchaseFinish = Economy.PurchaseFinish(false);
        billing.pnPurchaseWrong = Economy.PurchaseFinish(true);
        managers.AddComponent<ManagerCreditStore>().pnCreditStore = Economy.CreditStorePanel();
        managers.AddComponent<ManagerBundle>();
        managers.AddComponent<ManagerCarDiscountOffer>();
        managers.AddComponent<IAPChronometer>();

        managers.AddComponent<AdsPlayerManager>();
        // The ads manager's two helpers sit on the same object as it, and the own-ad controller
        // gets the CustomAds popup prefab.
        ManagerAds ads = managers.AddComponent<ManagerAds>();
        ads.ironsource = managers.AddComponent<IronsourceAIM>();
        ads.customAdsController = managers.AddComponent<CustomAdsController>();
        ads.customAdsController.pnCustomAds = Economy.CustomAds();
        managers.AddComponent<ManagerAdsChronometer>();

        // AmazonRemoteConfiguration gets its S3 client and the RemoteConfiguration component. The
        // latter is then given a reference back, so each side reaches the other through a field.
        AmazonRemoteConfiguration amazon = managers.AddComponent<AmazonRemoteConfiguration>();
        amazon.client = managers.AddComponent<ServerClientS3>();
        amazon.remoteConfiguration = managers.AddComponent<RemoteConfiguration>();
        amazon.remoteConfiguration.amazonRemoteConfiguration = amazon;

        ManagerRateUs rateUs = managers.AddComponent<ManagerRateUs>();
        // The prompt is built with this ManagerRateUs, so its Rate and RemindMeLater buttons call
        // methods on this same manager. The manager already exists because AddComponent returned
        // it.
        rateUs.prefab = Economy.RateUs(rateUs);
        managers.AddComponent<LocalNotificationsManager>();
        managers.AddComponent<CampaignTracking>();

        // The game scene's in-game notification banners are fed by its own GameNotificationManager.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // The handler is never unsubscribed, so it runs on every scene load. Each time the
            // scene named 2Game loads, singly or additively, a new GameNotificationManager object
            // is made in whatever scene is active at that moment.
            if (scene.name == "2Game")
            {
                new GameObject("GameNotificationManager").AddComponent<GameNotificationManager>();
            }
        };
    }

    /// <summary>The popups and panels of the store and the rate-us prompt, as prefabs; the wallet and ad widgets of the main menu.</summary>
    public static class Economy
    {
        /// <summary>
        /// Makes a child GameObject named name under parent and returns the component of type T
        /// added to it. SetParent is called without its second argument, so the new object keeps
        /// its world position, the origin. Names need not be unique.
        /// </summary>
        public static T Widget<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// The button's object is named after the pack enum, for example btnMINI_PACK. It gets
        /// icon, amount and price children and a click that calls Buy on the button itself.
        /// </summary>
        static GUIWdCreditStoreButton StoreButton(GameObject parent, CreditStore creditStore)
        {
            GUIWdCreditStoreButton button = Widget<GUIWdCreditStoreButton>(parent, "btn" + creditStore);
            button.creditStore = creditStore;
            button.spIcon = Widget<UISprite>(button.gameObject, "spIcon");
            button.lbAmount = Widget<UILabel>(button.gameObject, "lbAmount");
            button.lbPrice = Widget<UILabel>(button.gameObject, "lbPrice");
            Button(button.gameObject, button, "Buy");
            return button;
        }

        /// <summary>The not-enough-hard-currency popup, offering two packs, a way to the store and a close.</summary>
        public static GameObject NotifyHC()
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdNotifyHC popup = new GameObject("pnNotifyHC").AddComponent<GUIWdNotifyHC>();
                popup.lblAmountNeeded = Widget<UILabel>(popup.gameObject, "lblAmountNeeded");
                // Both recommended buttons start at CreditStore.NONE and so are both named
                // btnNONE. Nothing here gives them a pack; they only get the flag marking them as
                // coming from this popup.
                popup.guiWdCreditStoreButton1 = StoreButton(popup.gameObject, CreditStore.NONE);
                popup.guiWdCreditStoreButton2 = StoreButton(popup.gameObject, CreditStore.NONE);
                popup.guiWdCreditStoreButton1.fromRecomendedPanel = true;
                popup.guiWdCreditStoreButton2.fromRecomendedPanel = true;
                popup.wdGoToStore = Widget<UIWidget>(popup.gameObject, "wdGoToStore");
                Button(popup.wdGoToStore.gameObject, popup, "GoToCreditStore");
                Button(Widget<UIWidget>(popup.gameObject, "btnClose").gameObject, popup, "Cancel");
                return popup.gameObject;
            });
        }

        /// <summary>The not-enough-other-currency popup: to the roulette, or cancel.</summary>
        public static GameObject NotifyCC()
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdNotifyCC popup = new GameObject("pnNotifyCC").AddComponent<GUIWdNotifyCC>();
                Button(Widget<UIWidget>(popup.gameObject, "btnRoulette").gameObject, popup, "GoToRoulette");
                Button(Widget<UIWidget>(popup.gameObject, "btnCancel").gameObject, popup, "Cancel");
                return popup.gameObject;
            });
        }

        /// <summary>The game's own ad, with its close button.</summary>
        public static GameObject CustomAds()
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdCustomAds ad = new GameObject("pnCustomAds").AddComponent<GUIWdCustomAds>();
                Button(Widget<UIWidget>(ad.gameObject, "btnClose").gameObject, ad, "Close");
                return ad.gameObject;
            });
        }

        /// <summary>
        /// One builder serves both purchase results. With wrong false it makes pnPurchaseFinish,
        /// with true it makes pnPurchaseWrong, and it stores the flag on the controller; the icon,
        /// amount and close button are the same in both.
        /// </summary>
        public static GameObject PurchaseFinish(bool wrong)
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdPurchaseFinishController popup = new GameObject(wrong ? "pnPurchaseWrong" : "pnPurchaseFinish").AddComponent<GUIWdPurchaseFinishController>();
                popup.wrong = wrong;
                popup.spIcon = Widget<UISprite>(popup.gameObject, "spIcon");
                popup.lbAmount = Widget<UILabel>(popup.gameObject, "lbAmount");
                Button(Widget<UIWidget>(popup.gameObject, "btnClose").gameObject, popup, "Cancel");
                return popup.gameObject;
            });
        }

        /// <summary>The credit store: the six gold packs, the gold for a video, the roulette and close buttons.</summary>
        public static GameObject CreditStorePanel()
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdCreditStoreController store = new GameObject("pnCreditStore").AddComponent<GUIWdCreditStoreController>();
                store.wdVideoOff = Widget<UIWidget>(store.gameObject, "wdVideoOff");
                store.wdVideoReward = Widget<UIWidget>(store.gameObject, "wdVideoReward");
                store.wdVideoRewardCompleted = Widget<UIWidget>(store.gameObject, "wdVideoRewardCompleted");
                store.tweenGoldIcon = Widget<TweenScale>(store.gameObject, "spGoldIcon");
                store.lbNoAds = Widget<UILabel>(store.gameObject, "lbNoAds");
                // The coins label is a sibling of the coins widget under the video-reward widget,
                // handed to the coins component by field rather than placed under it.
                Widget<GUIWdCreditStoreVideoRewards>(store.wdVideoReward.gameObject, "wdCoins").lbCoins = Widget<UILabel>(store.wdVideoReward.gameObject, "lbCoins");
                GUIWdVideoRewardButton video = Widget<GUIWdVideoRewardButton>(store.wdVideoReward.gameObject, "wdVideoRewardButton");
                // The video button has two states. Its claim widget calls GiveCreditsByAds on the
                // store, and its no-claim widget calls NoVideoEffect on the button itself. The
                // reason label gets a colour tween.
                video.needLimit = true;
                video.wdClaimOn = Widget<UIWidget>(video.gameObject, "wdClaimOn");
                video.wdClainOf = Widget<UIWidget>(video.gameObject, "wdClaimOff");
                video.lbNoVideoReason = Widget<UILabel>(video.gameObject, "lbNoVideoReason");
                video.lbNoVideoReason.gameObject.AddComponent<TweenColor>();
                Button(video.wdClaimOn.gameObject, store, "GiveCreditsByAds");
                Button(video.wdClainOf.gameObject, video, "NoVideoEffect");
                Button(Widget<UIWidget>(store.gameObject, "btnRoulette").gameObject, store, "GoToRoulette");
                Button(Widget<UIWidget>(store.gameObject, "btnClose").gameObject, store, "CloseCreditStorePopUp");
                // Increments the enum's underlying integer from MINI_PACK to DEFINITIVE_PACK
                // inclusive, so every value declared between them gets a button; this relies on
                // the packs being numbered consecutively. The buttons are not stored on the
                // controller here.
                for (CreditStore pack = CreditStore.MINI_PACK; pack <= CreditStore.DEFINITIVE_PACK; pack++)
                {
                    StoreButton(store.gameObject, pack);
                }
                return store.gameObject;
            });
        }

        /// <summary>The rate-us prompt: rate, remind me later and close, each of them closing it.</summary>
        public static GameObject RateUs(ManagerRateUs rateUs)
        {
            return Engine.BuildPrefab(() =>
            {
                ClosePopUp popup = new GameObject("pnRateUs").AddComponent<ClosePopUp>();
                // Button returns an object with an onClick list. Adding CloseThisPopUp after the
                // manager's method means a click runs Rate, or RemindMeLater, first and then
                // closes the prompt.
                Button(Widget<UIWidget>(popup.gameObject, "btnRate").gameObject, rateUs, "Rate").onClick.Add(new EventDelegate(popup, "CloseThisPopUp"));
                Button(Widget<UIWidget>(popup.gameObject, "btnRemindMeLater").gameObject, rateUs, "RemindMeLater").onClick.Add(new EventDelegate(popup, "CloseThisPopUp"));
                Button(Widget<UIWidget>(popup.gameObject, "btnCloseRateUs").gameObject, popup, "CloseThisPopUp");
                return popup.gameObject;
            });
        }

        /// <summary>
        /// A balance widget named after its currency, for example wdCurrencyHARD_CURRENCY, with one
        /// amount label.
        /// </summary>
        static GUIWdCurrency Currency(GameObject parent, CurrencyType currency)
        {
            GUIWdCurrency balance = Widget<GUIWdCurrency>(parent, "wdCurrency" + currency);
            balance.currencyType = currency;
            balance.lbAmount = Widget<UILabel>(balance.gameObject, "lbAmount");
            return balance;
        }

        /// <summary>
        /// The main menu's wallet and ad widgets: the balances on the top bar; on the menu the banner
        /// and the interstitial; in the garage the banner hidden, the car-offer badge whose discount
        /// marker, shown while an offer runs, shows the offered car, and the blueprints inventory.
        /// </summary>
        public static void MainMenu(GUIControllerMainMenu mainMenu)
        {
            // Transform.Find returns null when no child has this name, and reading gameObject
            // would then throw. So PersistentElements must already hold a child named wdTopBar.
            GameObject topBar = mainMenu.PersistentElements.transform.Find("wdTopBar").gameObject;
            Currency(topBar, CurrencyType.HARD_CURRENCY);
            GUIWdCurrency tickets = Currency(topBar, CurrencyType.TICKET_CURRENCY);
            // Only the ticket balance gets a fill sprite; the hard-currency balance has just its
            // amount.
            tickets.spFill = Widget<UISprite>(tickets.gameObject, "spFill");
            Widget<GUIWdLoadBanner>(mainMenu.Menu, "wdLoadBanner").position = ScrenBannerPosition.MAIN;
            Widget<GUIWdLoadInterstitial>(mainMenu.Menu, "wdLoadInterstitial");
            Widget<GUIWdHideBanner>(mainMenu.Garage, "wdHideBanner").position = ScrenBannerPosition.MAIN;
            GUIWdAvailableCarOffer offer = Widget<GUIWdAvailableCarOffer>(mainMenu.Garage, "wdAvailableCarOffer");
            offer.wdDiscount = Widget<UIWidget>(offer.gameObject, "wdDiscount");
            Button(offer.wdDiscount.gameObject, offer, "CenterOfferElement");
            GameObject inventory = Widget<UIWidget>(mainMenu.Garage, "wdInventory").gameObject;
            // Adds one entry per blueprint currency from BLUE_PRINT_1 to BLUE_PRINT_14 inclusive
            // by stepping the enum's integer, so fourteen entries if they are numbered
            // consecutively. Each entry is named like wdBLUE_PRINT_1 and gets its currency and an
            // amount label.
            for (CurrencyType bluePrint = CurrencyType.BLUE_PRINT_1; bluePrint <= CurrencyType.BLUE_PRINT_14; bluePrint++)
            {
                GUIComponentInventoryEntry entry = Widget<GUIComponentInventoryEntry>(inventory, "wd" + bluePrint);
                entry.currencyType = bluePrint;
                entry.lbCurrencyAmount = Widget<UILabel>(entry.gameObject, "lbAmount");
            }
        }
    }
}
