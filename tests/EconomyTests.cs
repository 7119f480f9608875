/*
 * Drives the game through its engine harness to check the economy: the wallet and its labels,
 * buying with virtual and real currency, the credit store, offers, bundles, car discount offers,
 * rewarded videos, interstitials and banners, local notifications, in-game messages, remote
 * configuration, the rate-us prompt and the back key. Each test starts with StartGame, acts
 * through taps, key presses and the singleton managers, then asserts on balances, UI objects and
 * the lists the platform fakes keep, such as AppStore.Purchases, IronSource.ShownAds and
 * NativeToolkit.ScheduledNotifications. Timers are driven by PassTime, which rewrites the saved
 * last-time stamp between a pause and a resume. What survives a new session is checked through
 * Restart.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using ADQI;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class EconomyTests : GameTest
{
    /// <summary>
    /// Looks the singleton up on every access instead of caching it, so after Restart it reaches
    /// whatever instance Singleton holds at that point.
    /// </summary>
    static ManagerBilling Billing => Singleton<ManagerBilling>.instance;

    /// <summary>
    /// The hard-currency balance that the tests compare with plain numbers such as 180, 4000 or
    /// 9000.
    /// </summary>
    static int Gold => Billing.GetBalance(CurrencyType.HARD_CURRENCY);

    /// <summary>
    /// The scene name alone is not enough: a LoadingScene object still present means the menu is
    /// behind a loading screen, so the predicate stays false until that object is gone.
    /// </summary>
    static bool MainMenuShown() =>
        SceneManager.GetActiveScene().name == "1MainMenu" && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null;

    static void StartGame()
    {
        GameScenes.Start();
        // RunUntil returns false if the menu has not appeared within 20 seconds, and the assertion
        // makes the test fail here rather than at a later, less clear step.
        Assert.True(Engine.RunUntil(MainMenuShown, 20f));
    }

    static void Restart()
    {
        // Resets the engine over the assemblies holding ManagerScenes and GameScenes, then starts
        // the game again, so a test can check what the next session reads from saved data.
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        StartGame();
    }

    /// <summary>The game goes to the background for that long, as the player leaves and comes back.</summary>
    static void PassTime(double seconds)
    {
        // The stamp is rewritten between pause and resume, after the pause step has run, so the
        // resume step finds a last time that lies the given seconds before now; PassTime(200), for
        // example, stores DateTime.Now minus 200 s as its ToBinary value in invariant-culture
        // text.
        Engine.ApplicationPause(true);
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_ManagerTime_LAST_TIME",
            DateTime.Now.AddSeconds(-seconds).ToBinary().ToString(CultureInfo.InvariantCulture));
        Engine.ApplicationPause(false);
    }

    static void Press(KeyCode key)
    {
        // The key is held for one frame and released with a further frame, so the release is
        // processed before the next assertion or press.
        Input.SetKey(key, true);
        Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
    }

    // ---- job 24: wallet and credit store ----

    [Fact]
    public void BuyingWithVirtualCurrencySpendsItAndTheBalancesFollow()
    {
        StartGame();
        // The label is taken before gold is given, so the test can see it follow the balance.
        UILabel gold = GameObject.Find("wdCurrencyHARD_CURRENCY").GetComponent<GUIWdCurrency>().lbAmount;
        Billing.Give(CurrencyType.HARD_CURRENCY, 300);
        // The label is only checked after 1.1 s of engine time, since it is not asserted right
        // after Give.
        Engine.Run(1.1f);
        Assert.Equal("300", gold.text);

        bool bought = false;
        // 300 gold covers a price of 120, so the callback runs and 300 - 120 = 180 is left, in
        // both the balance and the label, without the not-enough-gold popup.
        Billing.Buy(() => bought = true, new Price(120, CurrencyType.HARD_CURRENCY));

        Assert.True(bought);
        Assert.Equal(180, Gold);
        Assert.Equal("180", gold.text);
        Assert.Null(EconomyScenes.Popup("pnNotifyHC"));

        // In the garage, a blueprint given afterwards shows up in its inventory entry as the text
        // "1".
        Tap("btnGarage");
        Billing.Give(CurrencyType.BLUE_PRINT_2, 1);
        Assert.Equal("1", GameObject.Find("wdBLUE_PRINT_2").GetComponent<GUIComponentInventoryEntry>().lbCurrencyAmount.text);
    }

    [Fact]
    public void TooLittleCurrencySpendsNothingAndOpensThePopupOfTheCurrencyShort()
    {
        StartGame();
        Billing.Give(CurrencyType.HARD_CURRENCY, 1000);
        Billing.Give(CurrencyType.BLUE_PRINT_2, 1);
        bool bought = false;

        // The 600 gold is affordable but only 1 of the 2 blueprints is there, so nothing is spent,
        // the gold stays at 1000 and the blueprint popup pnNotifyCC opens instead of the gold one.
        Billing.Buy(() => bought = true, new[] { new Price(600, CurrencyType.HARD_CURRENCY), new Price(2, CurrencyType.BLUE_PRINT_2) });
        Assert.False(bought);
        Assert.Equal(1000, Gold);
        Assert.Null(EconomyScenes.Popup("pnNotifyHC"));
        Tap("UIRootMainMenu/pnNotifyCC(Clone)/btnCancel");
        Assert.Null(EconomyScenes.Popup("pnNotifyCC"));
        // The roulette is closed first so that the open state asserted after tapping btnRoulette
        // can only come from that button.
        Singleton<ManagerRoulette>.instance.CloseRoulette();
        Billing.Buy(() => bought = true, new Price(2, CurrencyType.BLUE_PRINT_2));
        Tap("UIRootMainMenu/pnNotifyCC(Clone)/btnRoulette");
        Assert.Null(EconomyScenes.Popup("pnNotifyCC"));
        Assert.True(Singleton<ManagerRoulette>.instance.rouletteIsOpen);

        // 2500 is more than the 1000 held, so the gold popup opens with the medium and big packs
        // as its two buttons, and the first reads "2.500", with a dot grouping the thousands.
        Billing.Buy(() => bought = true, new Price(2500, CurrencyType.HARD_CURRENCY));
        GUIWdNotifyHC popup = EconomyScenes.Popup("pnNotifyHC").GetComponent<GUIWdNotifyHC>();
        Assert.False(bought);
        Assert.Equal(1000, Gold);
        Assert.Equal(CreditStore.MEDIUM_PACK, popup.guiWdCreditStoreButton1.creditStore);
        Assert.Equal(CreditStore.BIG_PACK, popup.guiWdCreditStoreButton2.creditStore);
        Assert.Equal("2.500", popup.guiWdCreditStoreButton1.lbAmount.text);
        Tap("UIRootMainMenu/pnNotifyHC(Clone)/btnClose");
        Assert.Null(EconomyScenes.Popup("pnNotifyHC"));
    }

    [Fact]
    public void TheStoreOpensFromTheNotEnoughGoldPopupAndClosesByTheBackKeyOrForTheRoulette()
    {
        StartGame();
        // With no gold after a fresh start, any gold price opens the not-enough-gold popup, and
        // its store link is the path under test.
        Billing.Buy(() => { }, new Price(100, CurrencyType.HARD_CURRENCY));
        Tap("UIRootMainMenu/pnNotifyHC(Clone)/wdGoToStore");

        GameObject store = Singleton<ManagerCreditStore>.instance.pnInstantiate;
        Assert.True(store.activeInHierarchy);
        Assert.Null(EconomyScenes.Popup("pnNotifyHC"));
        // OpenFromNeedHard records that the store came from that popup; the back key both closes
        // the store and clears the flag.
        Assert.True(Billing.OpenFromNeedHard);

        Press(KeyCode.Escape);
        Assert.False(store.activeSelf);
        Assert.False(Billing.OpenFromNeedHard);

        // The roulette is closed first so that the open state asserted after btnRoulette can only
        // come from the store's button.
        Singleton<ManagerRoulette>.instance.CloseRoulette();
        EconomyScenes.OpenStore();
        Tap(Store + "btnRoulette");
        Assert.False(store.activeSelf);
        Assert.True(Singleton<ManagerRoulette>.instance.rouletteIsOpen);
    }

    /// <summary>
    /// Path prefix of the instantiated credit-store panel, used by the taps below and by
    /// ClaimVideo.
    /// </summary>
    const string Store = "UIRootMainMenu/pnCreditStore(Clone)/";

    [Fact]
    public void ARealMoneyPackIsRefusedByTheStoreAndThePopupSaysSo()
    {
        StartGame();
        // PackButton opens the store and picks the button bound to that pack, whose labels give
        // its amount and its localized price.
        GUIWdCreditStoreButton button = EconomyScenes.PackButton(CreditStore.SMALL_PACK);
        Assert.Equal("1.200", button.lbAmount.text);
        Assert.Equal("1.99 EUR", button.lbPrice.text);

        // SMALL_PACK is not marked paid in the fake store, so the purchase is recorded but fails.
        Tap(Store + "btnSMALL_PACK");

        // The fake store logs each product id asked for; the refusal then gives no gold, opens
        // pnPurchaseWrong instead of pnPurchaseFinish and leaves HasBuyAnyMarketItem false.
        Assert.Equal(new[] { "com.aim.cars.small" }, AppStore.Purchases);
        Assert.Equal(0, Gold);
        Assert.NotNull(EconomyScenes.Popup("pnPurchaseWrong"));
        Assert.Null(EconomyScenes.Popup("pnPurchaseFinish"));
        Assert.False(Billing.HasBuyAnyMarketItem);
        Tap("UIRootMainMenu/pnPurchaseWrong(Clone)/btnClose");
        Assert.Null(EconomyScenes.Popup("pnPurchaseWrong"));
    }

    [Fact]
    public void APaidPackGivesItsGoldAndThePlayerNoLongerGetsBanners()
    {
        StartGame();
        // Marking the product paid makes the fake store complete this purchase.
        AppStore.SetPaid("com.aim.cars.medium");
        GUIWdCreditStoreController store = EconomyScenes.OpenStore();
        // The no-ads label is shown before any real-money purchase and is checked again, hidden,
        // after reopening the store.
        Assert.True(store.lbNoAds.gameObject.activeSelf);

        Tap(Store + "btnMEDIUM_PACK");

        Assert.Equal(2500, Gold);
        Assert.Equal("2.500", EconomyScenes.Popup("pnPurchaseFinish").GetComponent<GUIWdPurchaseFinishController>().lbAmount.text);
        Assert.True(Billing.HasBuyAnyMarketItem);
        // After a successful market purchase HasBuyAnyMarketItem is true and haveBanners is false.
        Assert.False(Singleton<AdsPlayerManager>.instance.haveBanners);
        Tap(Store + "btnClose");
        Assert.False(store.gameObject.activeSelf);
        EconomyScenes.OpenStore();
        Assert.False(store.lbNoAds.gameObject.activeSelf);
    }

    [Fact]
    public void AnOfferIsGivenOnceAndRestoringGivesBackOnlyWhatThisDeviceLacks()
    {
        StartGame();
        AppStore.SetPaid("com.aim.cars.pack1");
        // Buying offer 0 with its product paid gives 4000 gold and makes the offer unavailable.
        Singleton<ManagerOffer>.instance.ofertas[0].Buy();
        Assert.Equal(4000, Gold);
        Assert.False(Singleton<ManagerOffer>.instance.ofertas[0].isAvailable);

        // Only the starter pack is owned but not yet given on this device, so restoring through
        // the settings adds its 5000 to the 4000 already held.
        AppStore.SetOwned("com.aim.cars.starterpack");
        SettingsScenes.OpenSettings();
        Tap(SettingsScenes.SettingsPanel + "wdRestorePurchase");
        // The restore is given five frames before the balance is read.
        Engine.Frames(5);
        Assert.Equal(4000 + 5000, Gold);

        // After a restart both products are owned, but each has been given already, so
        // RestorePurchase leaves the gold at 9000 and pack1 keeps wasGiven set.
        Restart();
        AppStore.SetOwned("com.aim.cars.pack1");
        AppStore.SetOwned("com.aim.cars.starterpack");
        Billing.RestorePurchase();
        Assert.Equal(9000, Gold);
        Assert.True(Billing.GetVirtualItemById("com.aim.cars.pack1").wasGiven);
    }

    // ---- job 24: offers, bundles and car discount offers ----

    [Fact]
    public void BundlesAndCarOffersComeAndGoOnTheirTimers()
    {
        StartGame();
        // Two seconds after start there is neither a bundle nor a car offer, and the waiting
        // chronometer holds a wait between 7000 and 14400 seconds.
        Engine.Run(2f);
        Assert.Null(Singleton<ManagerBundle>.instance.currentBundle);
        Assert.False(Singleton<ManagerCarDiscountOffer>.instance.isCarOfferAvailable);
        float wait = Singleton<IAPChronometer>.instance.chronoControllerWaiting.data.timeLeft;
        Assert.InRange(wait, 7000f, 14400f);

        // Jumping a minute past that wait brings the starter pack as the current bundle together
        // with two car offers, of which exactly one is priced in gold.
        PassTime(wait + 60);
        Assert.Equal("com.aim.cars.starterpack", Singleton<ManagerBundle>.instance.currentBundle.id);
        Assert.True(Singleton<ManagerBundle>.instance.data.isStarterPack);
        CarDiscountOffer[] carOffers = Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ToArray();
        Assert.Equal(2, carOffers.Length);
        Assert.Single(carOffers, o => o.currency == CurrencyType.HARD_CURRENCY);

        Restart();
        // A pause in the new session schedules the starter-pack-expired notification; the delay
        // check from 1199 to 1200 minutes leaves one minute for rounding.
        Engine.ApplicationPause(true);
        Assert.Contains(NativeToolkit.ScheduledNotifications, n => n.id == DataNotifications.ID_STARTER_PACK_EXPIRED && n.delayInMinutes >= 1199 && n.delayInMinutes <= 1200);
        Engine.ApplicationPause(false);

        // The jumps of 86300 s and then 160 s bracket the bundle's end: after the first it is
        // still current, after the second both bundle and car offers are gone.
        PassTime(86400 - 100);
        Assert.NotNull(Singleton<ManagerBundle>.instance.currentBundle);
        PassTime(160);
        Assert.Null(Singleton<ManagerBundle>.instance.currentBundle);
        Assert.False(Singleton<ManagerCarDiscountOffer>.instance.isCarOfferAvailable);
    }

    [Fact]
    public void ACarIsOfferedOnlyWhileLockedAndUnaffordableAndTheGaragesBadgeShowsIt()
    {
        StartGame();
        ManagerCarDiscountOffer carOffers = Singleton<ManagerCarDiscountOffer>.instance;
        // With 8 blueprints and no gold, ActiveCarOffers selects two offers, car 14 first, and the
        // garage badge's wdDiscount selects that car.
        Billing.Give(CurrencyType.BLUE_PRINT_2, 8);
        carOffers.ActiveCarOffers();
        Assert.Equal(14, carOffers.dataManager.carOfferSelected[0].carID);
        Assert.Equal(2, carOffers.dataManager.carOfferSelected.Count);
        Tap("btnGarage");
        GUIWdAvailableCarOffer badge = UnityEngine.Object.FindObjectOfType<GUIWdAvailableCarOffer>();
        Tap("wdDiscount");
        Assert.Equal(14, GUIControllerGarage.instance.GetSelectedCarInfo().ID);

        // With 100000 gold added, a new selection holds a single offer, still car 14, and the
        // badge's wdDiscount is off; it stays off after the car is unlocked.
        Billing.Give(CurrencyType.HARD_CURRENCY, 100000);
        carOffers.ActiveCarOffers();
        Assert.Equal(14, Assert.Single(carOffers.dataManager.carOfferSelected).carID);
        Tap("wdDiscount");
        Assert.Equal(14, GUIControllerGarage.instance.GetSelectedCarInfo().ID);
        Assert.False(badge.wdDiscount.gameObject.activeSelf);
        carOffers.ActiveCarOffers();
        Singleton<ManagerCarInfo>.instance.GetCarInfoById(14, false).Unlock();
        Assert.False(badge.wdDiscount.gameObject.activeSelf);
    }

    [Fact]
    public void OffersTakeTurnsOnTheirTimersAndTheLastOneBoughtIsKeptOverARestart()
    {
        StartGame();
        ManagerOffer offers = Singleton<ManagerOffer>.instance;
        // The cycle opens on the starter offer, and a day and a minute later the current offer is
        // PACK_1.
        Assert.Equal(CreditStore.PACK_STARTER, offers.datas.currentOffert.creditStore);
        PassTime(86400 + 60);
        Assert.Equal(CreditStore.PACK_1, offers.datas.currentOffert.creditStore);

        // Buying the current offer gives 4000 gold and moves the cycle on to PACK_2.
        AppStore.SetPaid("com.aim.cars.pack1");
        offers.datas.currentOffert.Buy();
        Assert.Equal(4000, Gold);
        Assert.Equal(CreditStore.PACK_2, offers.datas.currentOffert.creditStore);
        // Taken as two separate jumps of 43260 s each, after which the current offer is the
        // recommended one, itself one of the five credit packs.
        PassTime(43200 + 60);
        PassTime(43200 + 60);
        Assert.Same(offers.ofertaRecomenda, offers.datas.currentOffert);
        Assert.Contains(offers.ofertaRecomenda.creditStore, new[] { CreditStore.SMALL_PACK, CreditStore.MEDIUM_PACK, CreditStore.BIG_PACK, CreditStore.MEGA_PACK, CreditStore.DEFINITIVE_PACK });

        Restart();
        // The last pack bought is read back after the restart.
        Assert.Equal("com.aim.cars.pack1", Singleton<ManagerOffer>.instance.datas.lastPackBuy);
    }

    [Fact]
    public void CorruptSavedOffersStartTheCycleAgain()
    {
        StartGame();
        // Stores truncated JSON under the offers key, which cannot be parsed whole; after the
        // restart the cycle starts again at the starter offer.
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_KEY_OFFER_", "{\"currentPos\": 1, \"orden\": [1,");
        Restart();
        Assert.Equal(CreditStore.PACK_STARTER, Singleton<ManagerOffer>.instance.datas.currentOffert.creditStore);
    }

    // ---- jobs 24 and 25: gold for a video, ads ----

    const string ClaimVideo = Store + "wdVideoReward/wdVideoRewardButton/wdClaimOn";

    [Fact]
    public void GoldForAVideoIsGivenOnceTheVideoHasBeenWatched()
    {
        StartGame();
        GUIWdCreditStoreController store = EconomyScenes.OpenStore();
        // The store labels the video reward as 50 coins; claiming shows one rewarded video and
        // gives exactly that.
        Assert.Equal("50", store.wdVideoReward.GetComponentInChildren<GUIWdCreditStoreVideoRewards>().lbCoins.text);

        Tap(ClaimVideo);
        Assert.Equal(50, Gold);
        Assert.Equal(new[] { IronSourceAdUnits.REWARDED_VIDEO }, IronSource.ShownAds);
        // The completed-reward widget is still hidden after the claim.
        Assert.False(store.wdVideoRewardCompleted.gameObject.activeSelf);
    }

    [Fact]
    public void WhenNoVideoCanBeShownTheStoresVideoButtonIsOff()
    {
        // Set before the start, so ads fail from the first frame; the store then shows the claim
        // button's off state instead of its on state.
        IronSource.AdsFail = true;
        StartGame();
        GUIWdVideoRewardButton button = EconomyScenes.OpenStore().GetComponentInChildren<GUIWdVideoRewardButton>();
        Assert.False(button.wdClaimOn.gameObject.activeSelf);
        Assert.True(button.wdClainOf.gameObject.activeSelf);
    }

    [Fact]
    public void WithTheStarterBundleOnShowEveryThirdAdIsTheGamesOwnAndTheGarageWaitsForItsClose()
    {
        StartGame();
        // percentage_purchase is set to 0 before the bundle comes up; the asserts below then see
        // interstitials and the game's own ad pnCustomAds.
        Singleton<AdsPlayerManager>.instance.adsPlayer.percentage_purchase = 0;
        Engine.Run(2f);
        PassTime(Singleton<IAPChronometer>.instance.chronoControllerWaiting.data.timeLeft + 60);
        Assert.NotNull(Singleton<ManagerBundle>.instance.currentBundle);
        GUIControllerMainMenu menu = GUIControllerMainMenu.instance;
        // Each of the first two garage entries shows one interstitial and leaves the garage
        // enabled; the 200 s jump after each lets the next entry show an ad again.
        for (int i = 0; i < 2; i++)
        {
            OpenGarage();
            Assert.Equal(i + 1, IronSource.ShownAds.Count);
            Assert.True(menu.isGarageEnable);
            Engine.Frame();
            PassTime(200);
        }

        // The third entry adds no third interstitial: the list still holds two, and the garage
        // stays disabled until the game's own ad is closed.
        OpenGarage();
        Engine.Frame();
        Assert.Equal(new[] { IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.INTERSTITIAL }, IronSource.ShownAds);
        Assert.False(menu.isGarageEnable);
        Tap("UIRootMainMenu/pnCustomAds(Clone)/btnClose");
        Assert.True(menu.isGarageEnable);
    }

    [Fact]
    public void WithAdsOffGoldForAVideoIsGivenAtOnce()
    {
        StartGame();
        // With mustShow off, the claim gives its 50 gold without any ad being shown.
        Singleton<ManagerAds>.instance.mustShow = false;
        EconomyScenes.OpenStore();
        Tap(ClaimVideo);
        Assert.Equal(50, Gold);
        Assert.Empty(IronSource.ShownAds);
    }

    [Fact]
    public void RewardedVideosStopAtTheLimitUntilTheCooldownHasPassedAlsoWhileClosed()
    {
        StartGame();
        GUIWdCreditStoreController store = EconomyScenes.OpenStore();
        // Eleven claims, two frames apart, pay only ten times, 10 × 50 = 500 gold, and the store
        // then shows its video-off widget.
        for (int i = 0; i < 11; i++)
        {
            store.GiveCreditsByAds();
            Engine.Frames(2);
        }
        Assert.Equal(10 * 50, Gold);
        Assert.True(store.wdVideoOff.gameObject.activeSelf);

        // A jump just past an hour, taken while the game is in the background, sets the watched
        // count back to 0 and allows videos again.
        PassTime(3600 + 60);
        Assert.Equal(0, Singleton<ManagerAds>.instance.currentsAdsView);
        Assert.True(Singleton<ManagerAds>.instance.CanWathcVideoReward(true));
    }

    [Fact]
    public void InterstitialsShowAtTheirCadenceOnceConsentWasGiven()
    {
        GameScenes.Start();
        // The consent flag is cleared after the start but before the menu is reached, so the menu
        // visit after 125 s shows no interstitial.
        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false);
        Assert.True(Engine.RunUntil(MainMenuShown, 20f));
        Singleton<AdsPlayerManager>.instance.adsPlayer.percentage_purchase = 0;
        PassTime(125);
        GUIControllerMainMenu.instance.GoToMainMenu();
        Engine.Run(1f);
        Assert.Empty(IronSource.ShownAds);

        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, true);
        // Setting the flag and calling Init again turns ads on; a 100 s jump brings no
        // interstitial, while a further 90 s jump brings exactly one.
        Singleton<ManagerAds>.instance.Init();
        PassTime(100);
        GUIControllerMainMenu.instance.GoToMainMenu();
        Engine.Run(1f);
        Assert.Empty(IronSource.ShownAds);

        PassTime(90);
        GUIControllerMainMenu.instance.GoToMainMenu();
        Engine.Run(1f);
        Assert.Equal(new[] { IronSourceAdUnits.INTERSTITIAL }, IronSource.ShownAds);
    }

    [Fact]
    public void TheMainMenuShowsABannerTheGarageHidesItAndNoneShowsWhenSwitchedOffRemotely()
    {
        StartGame();
        Engine.Run(0.5f);
        // On the main menu the banner is wanted and visible; entering the garage hides it.
        Assert.True(Singleton<ManagerAds>.instance.showBanner);
        Assert.True(IronSource.BannerVisible);

        Tap("btnGarage");
        Engine.Run(0.5f);
        Assert.False(IronSource.BannerVisible);

        // With global_banner switched off in the loaded remote values, returning to the main menu
        // shows no banner.
        Singleton<RemoteConfiguration>.instance.remoteConfigurationBO.global_banner = false;
        GUIControllerMainMenu.instance.GoToMainMenu();
        Engine.Run(0.5f);
        Assert.False(IronSource.BannerVisible);
    }

    // ---- job 26: notifications ----

    [Fact]
    public void PausingSchedulesTheNotificationsAndAColdStartOrAResumeClearsThem()
    {
        // A notification left from an earlier session is cleared by the cold start before any
        // pause.
        NativeToolkit.ScheduleLocalNotification("old", "left by the last session", 99, 60);
        StartGame();
        Assert.Empty(NativeToolkit.ScheduledNotifications);

        Engine.ApplicationPause(true);
        // The pause schedules the retention notification at 7200 minutes, 5 × 1440, and others one
        // day apart, so id + 2 comes at 7200 + 2 × 1440 = 10080 minutes; its title is a
        // localization key as it stands.
        Assert.Contains(NativeToolkit.ScheduledNotifications, n => n.id == DataNotifications.ID_5_DAYS_NOT_PLAYING && n.delayInMinutes == 7200);
        Assert.Contains(NativeToolkit.ScheduledNotifications, n => n.id == DataNotifications.ID_5_DAYS_NOT_PLAYING + 2 && n.delayInMinutes == 7200 + 2 * 1440);
        Assert.Equal("local_notification_retention_title", NativeToolkit.ScheduledNotifications.First(n => n.id == DataNotifications.ID_5_DAYS_NOT_PLAYING).title);
        // The resume clears all of them again.
        Engine.ApplicationPause(false);
        Assert.Empty(NativeToolkit.ScheduledNotifications);
    }

    [Fact]
    public void NotificationsSwitchedOffInTheSettingsAreClearedAndNoneIsScheduled()
    {
        StartGame();
        Engine.ApplicationPause(true);
        Assert.NotEmpty(NativeToolkit.ScheduledNotifications);
        Engine.ApplicationPause(false);

        SettingsScenes.OpenSettings();
        // Turning notifications off needs both the toggle and the confirming btnYes; afterwards
        // the dialog is closed, the list is empty, the label reads "OFF" and a pause schedules
        // nothing.
        Tap(SettingsScenes.SettingsPanel + "wdNotifications");
        Tap(SettingsScenes.SettingsPanel + "pnDisableNotifications/btnYes");
        GUIWdEnableNotificationButton button = GameObject.Find(SettingsScenes.SettingsPanel + "wdNotifications").GetComponent<GUIWdEnableNotificationButton>();
        Assert.False(button.pnDisableNotifications.gameObject.activeSelf);
        Assert.Empty(NativeToolkit.ScheduledNotifications);
        Assert.Equal("OFF", button.lbText.text);
        Engine.ApplicationPause(true);
        Assert.Empty(NativeToolkit.ScheduledNotifications);
    }

    [Fact]
    public void InGameBannersShowOneAtATimeAndTheWaitingOnesFollow()
    {
        StartGame();
        Tap("btnGarage");
        Tap("UIRootMainMenu/Camera/Garage/wdDriveButton");
        Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<GUIWdHUD>() != null && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null, 20f));
        GUIWdHUD hud = UnityEngine.Object.FindObjectOfType<GUIWdHUD>();

        // Two messages are raised at once: the ticket message is shown first, the repaired-car one
        // replaces it after 3.5 s, and after another 3.5 s the banner is hidden and free again.
        Singleton<ManagerTickets>.instance.Give(1);
        UnityEngine.Object.FindObjectOfType<GameNotificationManager>().GasStationRepaired("POI_GAS_1");
        Assert.True(hud.wdTopNotification.gameObject.activeSelf);
        Assert.Equal("ingame_message_ticket", hud.lbTopNotification.text);
        Engine.Run(3.5f);
        Assert.Equal("ingame_message_car_repaired", hud.lbTopNotification.text);
        Engine.Run(3.5f);
        Assert.False(hud.wdTopNotification.gameObject.activeSelf);
        Assert.True(GameNotificationManager.canPlayTopNotif);
    }

    [Fact]
    public void MessagesDuringAChallengeAreDroppedAndLeaveTheBannerFree()
    {
        StartGame();
        Tap("btnGarage");
        Tap("UIRootMainMenu/Camera/Garage/wdDriveButton");
        Assert.True(Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<EntryPointGUILogic>() != null && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null, 20f));
        GUIWdHUD hud = UnityEngine.Object.FindObjectOfType<GUIWdHUD>();
        GameNotificationManager notifications = UnityEngine.Object.FindObjectOfType<GameNotificationManager>();
        // Entering the challenge trigger is faked by sending OnTriggerEnter with the selected
        // car's collider, which makes the play button available.
        GameObject.Find("EntryPoint1").transform.Find("Trigger").SendMessage("OnTriggerEnter", Singleton<ManagerCarLoader>.instance.selectedCarStatus.GetComponentInChildren<Collider>());
        Tap("wdPlayButton");
        Assert.True(Engine.RunUntil(() => GUI_ChallengeController.instance != null && UnityEngine.Object.FindObjectOfType<LoadingScene>() == null, 10f));
        Tap("wdStartButton");
        Engine.Run(5f);

        // Messages raised during the challenge are not queued, so canPlayTopNotif is still true
        // right after them.
        Singleton<ManagerTickets>.instance.Give(1);
        notifications.GasStationRepaired("POI_GAS_1");
        Assert.True(GameNotificationManager.canPlayTopNotif);
        Tap("wdPauseButton");
        Tap("wdExitButton");
        // Waits for both the end of the challenge and a time scale of 1, so the next message runs
        // in normal time.
        Assert.True(Engine.RunUntil(() => !Scene2GameLogic.instance.onChallenge && Time.timeScale == 1f, 5f));
        // The roulette message appears at once and is gone 3.5 s later, so no dropped message was
        // waiting before it.
        notifications.RouletteAvaliable();
        Assert.Equal("spinwheel_free_spin_available", hud.lbTopNotification.text);
        Engine.Run(3.5f);
        Assert.False(hud.wdTopNotification.gameObject.activeSelf);
    }

    // ---- job 27: remote configuration ----

    string RemoteFolder(string json)
    {
        // Creates the folder if needed and overwrites the configuration file under
        // RemoteConfiguration.FILE_NAME; the path returned is meant for
        // ServerClientS3.LocalFolder.
        string folder = Path.Combine(Application.persistentDataPath, "remote");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, RemoteConfiguration.FILE_NAME), json);
        return folder;
    }

    [Fact]
    public void TheRemoteConfigurationIsReadKeptAndRefreshedOnceItsIntervalHasPassed()
    {
        // The first file switches the banner off and sets, for ads, a limit of 3 rewarded videos
        // and 80 gold per video; the refresh rate is 3600 s.
        string folder = RemoteFolder("{\"amazon_refresh_rate\": 3600, \"global_banner\": false, \"ads_values\": {\"ads\": [{\"max_video_rewards\": 3, \"video_reward_cooldown\": 600, \"hc_to_watch_video\": 80, \"time_first_interstitial\": 30}]}}");
        ServerClientS3.LocalFolder = folder;
        StartGame();
        Assert.False(Singleton<RemoteConfiguration>.instance.globalBanner);
        Assert.Equal(3, Singleton<ManagerAds>.instance.LIMIT_REWARDS_ADS_AVAILABLES);
        Assert.Equal(80, Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo());

        // The file changes but the restart keeps the values read before, banner off and limit 3,
        // because the refresh interval has not passed.
        RemoteFolder("{\"amazon_refresh_rate\": 3600, \"global_banner\": true}");
        Restart();
        Assert.False(Singleton<RemoteConfiguration>.instance.globalBanner);
        Assert.Equal(3, Singleton<ManagerAds>.instance.LIMIT_REWARDS_ADS_AVAILABLES);

        // The folder is set again and the saved date moved two hours back, past the 3600 s rate,
        // so the pause and resume read the file anew and the banner turns on.
        ServerClientS3.LocalFolder = folder;
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_RemoteConfiguration_DATE",
            DateTime.Now.AddHours(-2).ToBinary().ToString(CultureInfo.InvariantCulture));
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Assert.True(Singleton<RemoteConfiguration>.instance.globalBanner);

        // The same steps, with the file switched back, show that a second refresh is read as well.
        RemoteFolder("{\"amazon_refresh_rate\": 3600, \"global_banner\": false}");
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_RemoteConfiguration_DATE",
            DateTime.Now.AddHours(-2).ToBinary().ToString(CultureInfo.InvariantCulture));
        Engine.ApplicationPause(true);
        Engine.ApplicationPause(false);
        Assert.False(Singleton<RemoteConfiguration>.instance.globalBanner);
    }

    [Fact]
    public void AMissingRemoteFileIsAskedForAgainAMinuteLater()
    {
        // The folder is set but no file has been written in it yet in this test, so the default
        // value of rateUsEnable, true, is seen.
        ServerClientS3.LocalFolder = Path.Combine(Application.persistentDataPath, "remote");
        StartGame();
        Assert.True(Singleton<RemoteConfiguration>.instance.rateUsEnable);

        RemoteFolder("{\"rate_us_enable\": false}");
        // Running just past a minute lets the retry read the file now written, which turns rate-us
        // off.
        Engine.Run(61f, 0.5f);
        Assert.False(Singleton<RemoteConfiguration>.instance.rateUsEnable);
    }

    // ---- job 28: rate-us, exit popup, back key ----

    static int RatePrompts() =>
        UIRootController.currentUIRoot.GetComponentsInChildren<ClosePopUp>().Count(p => p.name == "pnRateUs(Clone)");

    /// <summary>Back to the menu and the garage's button, as the player enters the garage again.</summary>
    static void OpenGarage()
    {
        // Going through the main menu first makes each call a fresh garage entry, which the ad and
        // rate-us checks count on.
        GUIControllerMainMenu.instance.GoToMainMenu();
        Tap("btnGarage");
    }

    static void UpgradeFirstCar()
    {
        OpenGarage();
        // 500 gold is given just before tapping pay, so the upgrade of the first car is
        // affordable.
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 500);
        Tap("wdButtonPay");
    }

    [Fact]
    public void RateUsAsksAfterTheFirstUpgradeAndTheFirstNewCarAndNeverAgainOnceRated()
    {
        StartGame();
        // The prompt does not come with the upgrade itself but after 2 s of engine time.
        UpgradeFirstCar();
        Assert.Equal(0, RatePrompts());
        Engine.Run(2f);
        Assert.Equal(1, RatePrompts());

        // Rating ends the prompts: after a restart, a newly unlocked car and a garage visit bring
        // none.
        Tap("btnRate");
        Assert.Equal(0, RatePrompts());
        Restart();
        Singleton<ManagerCarInfo>.instance.GetCarInfoById(2, false).Unlock();
        OpenGarage();
        Engine.Run(2f);
        Assert.Equal(0, RatePrompts());
    }

    [Fact]
    public void RateUsRemindsInTheGarageOnlyAfterThreeHoursAndNotWhenSwitchedOffRemotely()
    {
        StartGame();
        UpgradeFirstCar();
        // Upgrade and new car each bring a prompt, so two are open at once, closed by the close
        // and remind-later buttons.
        Singleton<ManagerCarInfo>.instance.GetCarInfoById(2, false).Unlock();
        Engine.Run(2f);
        Assert.Equal(2, RatePrompts());
        Tap("btnCloseRateUs");
        Tap("btnRemindMeLater");
        Assert.Equal(0, RatePrompts());
        // A garage visit right after remind-later brings no prompt.
        OpenGarage();
        Engine.Run(2f);
        Assert.Equal(0, RatePrompts());

        // After three hours and a minute a garage visit brings one prompt, but only while the
        // remote flag rate_us_enable is true.
        PassTime(3 * 3600 + 60);
        Singleton<RemoteConfiguration>.instance.remoteConfigurationBO.rate_us_enable = false;
        OpenGarage();
        Engine.Run(2f);
        Assert.Equal(0, RatePrompts());
        Singleton<RemoteConfiguration>.instance.remoteConfigurationBO.rate_us_enable = true;
        OpenGarage();
        Engine.Run(2f);
        Assert.Equal(1, RatePrompts());
    }

    [Fact]
    public void TheBackKeyClosesTheTopMostThingAndOnTheMainMenuAsksToQuit()
    {
        StartGame();
        GUIControllerMainMenu menu = GUIControllerMainMenu.instance;
        GameObject exit = menu.pnPopUpCloseApplication.gameObject;
        // The back-key stack is cleared first, so the presses below meet only the garage and the
        // popup opened here.
        Singleton<BackButton>.instance.Clear();
        OpenGarage();
        Billing.Buy(() => { }, new Price(100, CurrencyType.HARD_CURRENCY));

        // Presses close things from the top down: the popup first, then the garage back to the
        // menu, then on the menu the exit question opens.
        Press(KeyCode.Escape);
        Assert.Null(EconomyScenes.Popup("pnNotifyHC"));
        Assert.True(menu.isGarageEnable);
        Press(KeyCode.Escape);
        Assert.True(menu.isMenuEnable);
        Press(KeyCode.Escape);
        Assert.True(exit.activeSelf);
        // btnNo only hides the exit question, and the next press opens it again; btnYes requests
        // the quit.
        Tap("UIRootMainMenu/Camera/pnPopUpCloseApplication/btnNo");
        Assert.False(exit.activeSelf);
        Press(KeyCode.Escape);
        Assert.True(exit.activeSelf);

        Tap("UIRootMainMenu/Camera/pnPopUpCloseApplication/btnYes");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void WhenNoAdIsShownTheGarageOpensAtOnce()
    {
        // With ads failing, a garage entry 200 s later opens the garage at once.
        IronSource.AdsFail = true;
        StartGame();
        AdsPlayerBO ads = Singleton<AdsPlayerManager>.instance.adsPlayer;
        ads.percentage_purchase = 0;
        PassTime(200);
        GUIControllerMainMenu menu = GUIControllerMainMenu.instance;
        Tap("btnGarage");
        Assert.True(menu.isGarageEnable);

        (ads.percentage_heyzap, ads.percentage_purchase) = (0, 100);
        foreach (NetworkReachability network in new[] { NetworkReachability.ReachableViaLocalAreaNetwork, NetworkReachability.NotReachable })
        {
            PassTime(200);
            Application.internetReachability = network;
            OpenGarage();
            Assert.True(menu.isGarageEnable);
        }

        // With ads off through mustShow, the garage opens at once as well.
        Singleton<ManagerAds>.instance.mustShow = false;
        PassTime(200);
        OpenGarage();
        Assert.True(menu.isGarageEnable);
    }

    [Fact]
    public void AVideoThatFailedDoesNotBlockTheNextOne()
    {
        StartGame();
        EconomyScenes.OpenStore();
        // Ads fail for this claim only; after closing and reopening the store the next claim gives
        // its 50 gold.
        IronSource.AdsFail = true;
        Tap(ClaimVideo);
        IronSource.AdsFail = false;
        Tap(Store + "btnClose");
        EconomyScenes.OpenStore();
        Tap(ClaimVideo);
        Assert.Equal(50, Gold);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AStarterBundleThatComesUpDuringPlayIsNotifiedOnPauseAndOnQuit(bool quit)
    {
        StartGame();
        // Brings up the starter pack in this session, before the pause or quit of the given case.
        PassTime(Singleton<IAPChronometer>.instance.chronoControllerWaiting.data.timeLeft + 60);
        Assert.True(Singleton<ManagerBundle>.instance.data.isStarterPack);
        if (quit)
        {
            Engine.ApplicationQuit();
        }
        else
        {
            Engine.ApplicationPause(true);
        }
        Assert.Contains(NativeToolkit.ScheduledNotifications, n => n.id == DataNotifications.ID_STARTER_PACK_EXPIRED);
        // Besides the scheduled expiry notice, the log must hold no line starting with
        // "Exception", for either case.
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }
}
