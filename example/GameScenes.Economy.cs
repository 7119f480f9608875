using ADQI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The economy's part of the first scene: the economy data, the wallet and store with their popups,
/// offers and bundles, ads, remote configuration, rate-us and local notifications.
/// </summary>
public static partial class GameScenes
{
    static partial void AddEconomy(GameObject managers)
    {
        managers.AddComponent<EconomyManager>();

        ManagerOffer offers = managers.AddComponent<ManagerOffer>();
        offers.ofertaInicial.time = 86400;
        offers.ofertaInicial.cash = new Price[] { new Price(5000, CurrencyType.HARD_CURRENCY) };
        for (int i = 0; i < offers.ofertas.Length; i++)
        {
            offers.ofertas[i].time = 43200;
            offers.ofertas[i].cash = new Price[] { new Price(4000 * (i + 1), CurrencyType.HARD_CURRENCY) };
        }
        offers.ofertaRecomenda.time = 43200;

        ManagerBilling billing = managers.AddComponent<ManagerBilling>();
        billing.pnNotifyHC = Economy.NotifyHC();
        billing.pnNotifyCC = Engine.BuildPrefab(() => new GameObject("pnNotifyCC", typeof(GUIWdNotifyCC)));
        billing.pnPurchaseFinish = Economy.PurchaseFinish(false);
        billing.pnPurchaseWrong = Economy.PurchaseFinish(true);
        managers.AddComponent<ManagerCreditStore>().pnCreditStore = Economy.CreditStorePanel();
        managers.AddComponent<ManagerBundle>();
        managers.AddComponent<ManagerCarDiscountOffer>();
        managers.AddComponent<IAPChronometer>();

        managers.AddComponent<AdsPlayerManager>();
        ManagerAds ads = managers.AddComponent<ManagerAds>();
        ads.ironsource = managers.AddComponent<IronsourceAIM>();
        ads.customAdsController = managers.AddComponent<CustomAdsController>();
        ads.customAdsController.pnCustomAds = Engine.BuildPrefab(() => new GameObject("pnCustomAds", typeof(GUIWdCustomAds)));
        managers.AddComponent<ManagerAdsChronometer>();

        AmazonRemoteConfiguration amazon = managers.AddComponent<AmazonRemoteConfiguration>();
        amazon.client = managers.AddComponent<ServerClientS3>();
        amazon.remoteConfiguration = managers.AddComponent<RemoteConfiguration>();
        amazon.remoteConfiguration.amazonRemoteConfiguration = amazon;

        managers.AddComponent<ManagerRateUs>().prefab = Engine.BuildPrefab(() => new GameObject("pnRateUs"));
        managers.AddComponent<LocalNotificationsManager>();
        managers.AddComponent<CampaignTracking>();

        // The game scene's in-game notification banners are fed by its own GameNotificationManager.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.name == "2Game")
            {
                new GameObject("GameNotificationManager").AddComponent<GameNotificationManager>();
            }
        };
    }

    /// <summary>The popups and panels of the store, as prefabs.</summary>
    public static class Economy
    {
        public static T Widget<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        static GUIWdCreditStoreButton StoreButton(GameObject parent, CreditStore creditStore)
        {
            GUIWdCreditStoreButton button = Widget<GUIWdCreditStoreButton>(parent, "btn" + creditStore);
            button.creditStore = creditStore;
            button.spIcon = Widget<UISprite>(button.gameObject, "spIcon");
            button.lbAmount = Widget<UILabel>(button.gameObject, "lbAmount");
            button.lbPrice = Widget<UILabel>(button.gameObject, "lbPrice");
            return button;
        }

        /// <summary>The not-enough-hard-currency popup, offering two packs.</summary>
        public static GameObject NotifyHC()
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdNotifyHC popup = new GameObject("pnNotifyHC").AddComponent<GUIWdNotifyHC>();
                popup.lblAmountNeeded = Widget<UILabel>(popup.gameObject, "lblAmountNeeded");
                popup.guiWdCreditStoreButton1 = StoreButton(popup.gameObject, CreditStore.NONE);
                popup.guiWdCreditStoreButton2 = StoreButton(popup.gameObject, CreditStore.NONE);
                popup.guiWdCreditStoreButton1.fromRecomendedPanel = true;
                popup.guiWdCreditStoreButton2.fromRecomendedPanel = true;
                popup.wdGoToStore = Widget<UIWidget>(popup.gameObject, "wdGoToStore");
                return popup.gameObject;
            });
        }

        public static GameObject PurchaseFinish(bool wrong)
        {
            return Engine.BuildPrefab(() =>
            {
                GUIWdPurchaseFinishController popup = new GameObject(wrong ? "pnPurchaseWrong" : "pnPurchaseFinish").AddComponent<GUIWdPurchaseFinishController>();
                popup.wrong = wrong;
                popup.spIcon = Widget<UISprite>(popup.gameObject, "spIcon");
                popup.lbAmount = Widget<UILabel>(popup.gameObject, "lbAmount");
                return popup.gameObject;
            });
        }

        /// <summary>The credit store: the six gold packs and the gold for a video.</summary>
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
                Widget<GUIWdCreditStoreVideoRewards>(store.wdVideoReward.gameObject, "wdCoins").lbCoins = Widget<UILabel>(store.wdVideoReward.gameObject, "lbCoins");
                for (CreditStore pack = CreditStore.MINI_PACK; pack <= CreditStore.DEFINITIVE_PACK; pack++)
                {
                    StoreButton(store.gameObject, pack);
                }
                return store.gameObject;
            });
        }
    }
}
