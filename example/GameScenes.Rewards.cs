/*
 * Builds the reward systems and their UI. AddRewards puts the daily reward, gacha and roulette
 * managers on the managers object, each given a panel from one of the Build…Panel methods through
 * Engine.BuildPrefab, adds the blueprint and bullseye managers with their chronometers, and
 * subscribes AddToTopBars so top bars in later loaded scenes get their daily rewards button.
 * BuildGame wires the game scene's spawners, popups and HUD widgets. The builders share helpers:
 * Tween adds stopped tweens, BuildStrip makes a clipped strip five tiles wide, AddMargins places
 * tile margins and BuildInfoReward wires the reward details of roulette tiles and gacha cards;
 * every size derives from TileWidth.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class GameScenes
{
    /// <summary>
    /// The rewards: daily rewards, gacha and roulette with the panels they open, the blueprint and
    /// bullseye managers with their respawn timers; and, on every top bar a scene holds, the
    /// roulette button (it opens and closes the roulette) and the fade the gacha plays on the bar.
    /// </summary>
    static partial void AddRewards(GameObject managers)
    {
        // Each manager's panel field gets whatever Engine.BuildPrefab returns for the matching
        // builder method.
        managers.AddComponent<ManagerDailyReward>().pnReward = Engine.BuildPrefab(RewardsParts.BuildDailyRewardPanel);
        managers.AddComponent<ManagerGacha>().pnGacha = Engine.BuildPrefab(RewardsParts.BuildGachaPanel);
        managers.AddComponent<ManagerRoulette>().pnRoulette = Engine.BuildPrefab(RewardsParts.BuildRoulettePanel);
        managers.AddComponent<ManagerBluePrint>();
        managers.AddComponent<BluePrintChronometer>();
        managers.AddComponent<ManagerBulleye>();
        managers.AddComponent<BulleyeChronometer>();
        // The handler receives each scene as Unity finishes loading it; scenes loaded before this
        // subscription are not visited by it.
        SceneManager.sceneLoaded += (scene, mode) => RewardsParts.AddToTopBars(scene);
    }

    /// <summary>What the scenes and prefabs of the rewards held.</summary>
    public static class RewardsParts
    {
        /// <summary>
        /// Width in UI units of one prize tile: strips are 5 × 200 = 1000 wide and 200 high, and
        /// tile slots sit at multiples of 200 from the centre.
        /// </summary>
        const float TileWidth = 200f;

        /// <summary>
        /// Walks every root of the scene and every top bar below it, inactive ones included because
        /// of the true argument, and wires a daily rewards button into each bar that lacks one.
        /// </summary>
        public static void AddToTopBars(Scene scene)
        {
            foreach (GameObject root in scene.GetRootGameObjects())
            {
                foreach (GUIWdTopBar bar in root.GetComponentsInChildren<GUIWdTopBar>(true))
                {
                    // A bar whose dailyRewardsButton is already set is skipped, so a second call
                    // on the same scene adds nothing twice.
                    if (bar.dailyRewardsButton == null)
                    {
                        // The bar's fade is a stopped TweenAlpha on the bar object itself.
                        Tween<TweenAlpha>(bar.gameObject);
                        GameObject go = UIChild(bar.gameObject, "wdDailyRewardsButton");
                        // Hidden while the button component is added and wired, then reactivated,
                        // so its Awake and OnEnable see the three widgets already set.
                        go.SetActive(false);
                        bar.dailyRewardsButton = go.AddComponent<DailyRewardsButton>();
                        // A tap on the button calls GoToRouletteFree on the DailyRewardsButton
                        // itself.
                        Button(go, bar.dailyRewardsButton, "GoToRouletteFree");
                        bar.dailyRewardsButton.wdDailyAvailable = UIChild<UIWidget>(go, "wdDailyAvailable");
                        bar.dailyRewardsButton.wdDailyWaiting = UIChild<UIWidget>(go, "wdDailyWaiting");
                        bar.dailyRewardsButton.wdFade = UIChild<UIWidget>(go, "wdFade");
                        go.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// What the game scene held for the rewards: a blueprint and a bullseye spawner per entry of
        /// the economy data; under the UI root the blueprint card popup and the trunk popup; on the
        /// HUD the trunk widget that opens that popup, the "+N" of a target hit and the collected
        /// reward.
        /// </summary>
        public static void BuildGame(GameObject uiRoot, GameObject hud)
        {
            // One spawner root per entry in the economy data's blueprint list, named with the
            // entry id, so id 3 gives "BluePrintSpawner_3"; an empty list builds none.
            foreach (BluePrintInfo info in Singleton<EconomyManager>.instance.blueprintDAO.spawners)
            {
                BluePrintSpawner spawner = new GameObject("BluePrintSpawner_" + info.id).AddComponent<BluePrintSpawner>();
                spawner.id = info.id;
                spawner.blueprintObject = UIChild(spawner.gameObject, "blueprint");
                spawner.bit = spawner.blueprintObject.AddComponent<BluePrintInfoTrigger>();
                spawner.bit.body = UIChild(spawner.blueprintObject, "body");
                // Marked as a trigger so the collider reports overlaps to the trigger component
                // without blocking anything physically.
                spawner.bit.myCollider = spawner.blueprintObject.AddComponent<BoxCollider>();
                spawner.bit.myCollider.isTrigger = true;
                Challenges.OffDuringChallenges(spawner.gameObject);
            }
            foreach (BulleyeInfo info in Singleton<EconomyManager>.instance.bulleyesDAO.bullEyes)
            {
                BulleEyeSpawner spawner = new GameObject("BulleyeSpawner_" + info.id).AddComponent<BulleEyeSpawner>();
                spawner.id = info.id;
                spawner.bulleyeObject = UIChild(spawner.gameObject, "bulleye");
                // The trigger is stored on the spawner and kept in a local, so the rest of the
                // loop writes through the shorter name.
                BulleyeInfoTrigger target = spawner.bit = spawner.bulleyeObject.AddComponent<BulleyeInfoTrigger>();
                target.body = UIChild(spawner.bulleyeObject, "body");
                target.myCollider = spawner.bulleyeObject.AddComponent<BoxCollider>();
                target.myCollider.isTrigger = true;
                // The three medal objects are children of the target's body, not of the spawner.
                target.BronzeBulleye = UIChild(target.body, "Bronze");
                target.SilverBulleye = UIChild(target.body, "Silver");
                target.GoldBulleye = UIChild(target.body, "Gold");
                Challenges.OffDuringChallenges(spawner.gameObject);
            }

            // The blueprint popup lives under the UI root; its inner widget fades with a stopped
            // TweenAlpha and its Continue button calls the controller.
            GUIBluePrintController panel = UIChild<GUIBluePrintController>(uiRoot, "pnBluePrint");
            panel.wdBluePrint = UIChild<UIWidget>(panel.gameObject, "wdBluePrint");
            Tween<TweenAlpha>(panel.wdBluePrint.gameObject);
            panel.wdContinue = UIChild<UIWidget>(panel.wdBluePrint.gameObject, "wdContinue");
            Button(panel.wdContinue.gameObject, panel, "Continue");
            // The card is found under wdBluePrint and stored on the panel; tapping it calls its
            // own Open, and a BoxCollider2D is added on the same object.
            GUIWdBluePrintItem card = panel.guiWdBluePrintItem = UIChild<GUIWdBluePrintItem>(panel.wdBluePrint.gameObject, "wdBluePrintItem");
            Button(card.gameObject, card, "Open");
            card.boxCollider = card.gameObject.AddComponent<BoxCollider2D>();
            // Only the rotation tween is kept in a field; the scale tweens on the face and shadow
            // stay reachable only through their objects.
            card.tweenRotationDown = Tween<TweenRotation>(card.gameObject);
            card.wdFaceUp = UIChild<UIWidget>(card.gameObject, "wdFaceUp");
            Tween<TweenScale>(card.wdFaceUp.gameObject);
            card.spIcon = UIChild<UISprite>(card.wdFaceUp.gameObject, "spIcon");
            card.lbName = UIChild<UILabel>(card.wdFaceUp.gameObject, "lbName");
            card.spShadowWin = UIChild<UISprite>(card.gameObject, "spShadowWin");
            Tween<TweenScale>(card.spShadowWin.gameObject);

            // The HUD trunk widget opens its popup with OpenPopUP; every tween it holds is added
            // stopped.
            GUIWdCarTrunkGame trunk = UIChild<GUIWdCarTrunkGame>(hud, "wdCarTrunk");
            Button(trunk.gameObject, trunk, "OpenPopUP");
            trunk.tweenScale = Tween<TweenScale>(trunk.gameObject);
            trunk.lbInfo = UIChild<UILabel>(trunk.gameObject, "lbInfo");
            Tween<TweenScale>(trunk.lbInfo.gameObject);
            trunk.lbCrono = UIChild<UILabel>(trunk.gameObject, "lbCrono");
            trunk.wdTrunk = UIChild<UIWidget>(trunk.gameObject, "wdTrunk");
            trunk.wdWaitingTrunk = UIChild<UIWidget>(trunk.gameObject, "wdWaitingTrunk");
            // A TweenAlpha, TweenPosition and TweenScale share the wdFullCarTrunk object; the last
            // two are reached through the alpha tween's gameObject.
            trunk.fullTrunkAlfa = Tween<TweenAlpha>(UIChild(trunk.gameObject, "wdFullCarTrunk"));
            trunk.fullTrunkPosition = Tween<TweenPosition>(trunk.fullTrunkAlfa.gameObject);
            trunk.fullTrunkScale = Tween<TweenScale>(trunk.fullTrunkAlfa.gameObject);
            trunk.fillBar = UIChild<UISprite>(trunk.gameObject, "fillBar");
            trunk.spFillCompleted = UIChild<UISprite>(trunk.gameObject, "spFillCompleted");

            // The popup panel is found under the UI root, not the HUD, stored on the trunk and
            // left hidden, so its controller, added while inactive, wakes only when shown.
            trunk.trungGamePopUp = UIChild<UIPanel>(uiRoot, "pnCarTrunkPopUp");
            GameObject go = trunk.trungGamePopUp.gameObject;
            go.SetActive(false);
            GUIWdCarTrunkPopUp popup = go.AddComponent<GUIWdCarTrunkPopUp>();
            popup.wdTimer = UIChild(go, "wdTimer");
            popup.lbTimeLeft = UIChild<UILabel>(popup.wdTimer, "lbTimeLeft");
            popup.icWifi = UIChild<UILabel>(popup.wdTimer, "icWifi");
            popup.wdProgress = UIChild(go, "wdProgress");
            popup.lbAmount = UIChild<UILabel>(popup.wdProgress, "lbAmount");
            popup.fillBar = UIChild<UISprite>(popup.wdProgress, "fillBar");
            popup.lbReward = UIChild<UILabel>(popup.wdProgress, "lbReward");
            // Claim is wired to the popup, and ClosePopPup on the trunk is appended to the same
            // click list, so one tap runs both.
            Button(UIChild(popup.wdProgress, "btClaim"), popup, "Claim").onClick.Add(new EventDelegate(trunk, "ClosePopPup"));
            Button(UIChild(go, "btShop"), popup, "GoToGaraje");
            popup.wdBtClose = UIChild<UIWidget>(go, "wdBtClose");
            // The close button calls the trunk's ClosePopPup, not the popup, matching the second
            // call of the claim button.
            Button(popup.wdBtClose.gameObject, trunk, "ClosePopPup");

            // The "+N" label of a hit fades, scales and moves with three stopped tweens on the
            // same object.
            GUIWdBulleyePickedEffect effect = UIChild<GUIWdBulleyePickedEffect>(hud, "wdBulleyePickedEffect");
            effect.lbAmount = UIChild<UILabel>(effect.gameObject, "lbAmount");
            Tween<TweenAlpha>(effect.lbAmount.gameObject);
            Tween<TweenScale>(effect.lbAmount.gameObject);
            Tween<TweenPosition>(effect.lbAmount.gameObject);
            effect.spFade = UIChild<UISprite>(effect.gameObject, "spFade");

            // The collected-reward widget has two groups: icon, count, currency and experience
            // under wdCollectable, and the toolkit icon and count under wdToolkit.
            GUICollectedReward reward = UIChild<GUICollectedReward>(hud, "wdCollectedReward");
            reward.wdCollectable = UIChild(reward.gameObject, "wdCollectable");
            reward.spIcon = UIChild<UISprite>(reward.wdCollectable, "spIcon");
            reward.spIconShadow = UIChild<UISprite>(reward.wdCollectable, "spIconShadow");
            reward.lblCountReward = UIChild<UILabel>(reward.wdCollectable, "lblCountReward");
            reward.lblCurrencyAmount = UIChild<UILabel>(reward.wdCollectable, "lblCurrencyAmount");
            reward.lblExperienceAmount = UIChild<UILabel>(reward.wdCollectable, "lblExperienceAmount");
            reward.wdToolkit = UIChild(reward.gameObject, "wdToolkit");
            reward.spToolkitIcon = UIChild<UISprite>(reward.wdToolkit, "spToolkitIcon");
            reward.spToolkitIconShadow = UIChild<UISprite>(reward.wdToolkit, "spToolkitIconShadow");
            reward.lblToolkitCountReward = UIChild<UILabel>(reward.wdToolkit, "lblToolkitCountReward");
        }

        /// <summary>
        /// Both lookups forward to CarsParts.Child, like the missions copies, but these are public.
        /// </summary>
        public static GameObject UIChild(GameObject parent, string name) => CarsParts.Child(parent, name);

        public static T UIChild<T>(GameObject parent, string name) where T : Component => CarsParts.Child<T>(parent, name);

        /// <summary>A tween as the prefab holds it: stopped until the code plays it.</summary>
        public static T Tween<T>(GameObject go) where T : UITweener
        {
            // Disabled right after adding: an NGUI tweener animates only while enabled, so this
            // one waits until the code plays it.
            T tween = go.AddComponent<T>();
            tween.enabled = false;
            return tween;
        }

        /// <summary>
        /// Fills the wdInfoReward child of a roulette tile or gacha card with its card, car and
        /// gold sprites and amount label, and returns it for the caller's infoReward field.
        /// </summary>
        public static GUIWdInfoReward BuildInfoReward(GameObject parent)
        {
            GUIWdInfoReward info = UIChild<GUIWdInfoReward>(parent, "wdInfoReward");
            info.spCard = UIChild<UISprite>(info.gameObject, "spCard");
            info.spCar = UIChild<UISprite>(info.gameObject, "spCar");
            info.spGold = UIChild<UISprite>(info.gameObject, "spGold");
            info.lbAmount = UIChild<UILabel>(info.gameObject, "lbAmount");
            return info;
        }

        /// <summary>A clipped strip as wide as five tiles, centred on its object.</summary>
        static UIPanel BuildStrip(GameObject parent, string name)
        {
            UIPanel panel = UIChild<UIPanel>(parent, name);
            // SoftClip fades the edges; the region is centred at (0,0) with size 1000 × 200, so
            // exactly five 200-wide tiles show.
            panel.clipping = UIDrawCall.Clipping.SoftClip;
            panel.baseClipRegion = new Vector4(0f, 0f, 5f * TileWidth, TileWidth);
            panel.gameObject.AddComponent<UIScrollView>();
            return panel;
        }

        /// <summary>
        /// Places the left and right margin widgets one tile width either side, at local x = -200
        /// and x = 200, and hands them back through out parameters straight into the caller's
        /// fields.
        /// </summary>
        static void AddMargins(GameObject tile, out UIWidget left, out UIWidget right)
        {
            left = UIChild<UIWidget>(tile, "separationMarginLeft");
            left.transform.localPosition = Vector3.left * TileWidth;
            right = UIChild<UIWidget>(tile, "separationMarginRight");
            right.transform.localPosition = Vector3.right * TileWidth;
        }

        static GameObject BuildDailyRewardItem()
        {
            // Built as a new root object with no parent, for BuildDailyRewardPanel to pass to
            // Engine.BuildPrefab.
            GUIDailyRewardItem item = new GameObject("wdDailyRewardItem").AddComponent<GUIDailyRewardItem>();
            GameObject go = item.gameObject;
            // Tapping a day item calls ClaimIfCarUnlock on it.
            Button(go, item, "ClaimIfCarUnlock");
            item.day = UIChild<GUIDayInfo>(go, "wdDay");
            item.day.lbDay = UIChild<UILabel>(item.day.gameObject, "lbDay");
            item.day.claimDay = UIChild<UIWidget>(item.day.gameObject, "claimDay");
            item.day.claimed = UIChild<UIWidget>(item.day.gameObject, "claimed");
            item.day.next = UIChild<UIWidget>(item.day.gameObject, "next");
            item.day.fade = UIChild<UIWidget>(item.day.gameObject, "fade");
            // Each day item carries three prize views, blueprint, hard currency and car unlock,
            // each wired with its own labels and sprites.
            item.blueprint = UIChild<GUIPrizeBlueprint>(go, "wdBlueprint");
            item.blueprint.amount = UIChild<UILabel>(item.blueprint.gameObject, "lbAmount");
            item.blueprint.spIcon = UIChild<UISprite>(item.blueprint.gameObject, "spIcon");
            item.blueprint.lbhide = UIChild<UILabel>(item.blueprint.gameObject, "lbHide");
            item.blueprint.spShadowBottom = UIChild<UISprite>(item.blueprint.gameObject, "spShadowBottom");
            // The hide label and the icon each get a stopped rotation tween stored on the
            // blueprint prize.
            item.blueprint.hideRotation = Tween<TweenRotation>(item.blueprint.lbhide.gameObject);
            item.blueprint.iconRotation = Tween<TweenRotation>(item.blueprint.spIcon.gameObject);
            item.hardcurrency = UIChild<GUIPrizeHardCurrency>(go, "wdHardCurrency");
            item.hardcurrency.amount = UIChild<UILabel>(item.hardcurrency.gameObject, "lbAmount");
            item.hardcurrency.spIcon = UIChild<UISprite>(item.hardcurrency.gameObject, "spIcon");
            item.hardcurrency.spShadowBottom = UIChild<UISprite>(item.hardcurrency.gameObject, "spShadowBottom");
            item.prizeUnlock = UIChild<GUIPrizeCarUnlock>(go, "wdCarUnlock");
            item.prizeUnlock.spIcon = UIChild<UISprite>(item.prizeUnlock.gameObject, "spIcon");
            item.prizeUnlock.spShadowBottom = UIChild<UISprite>(item.prizeUnlock.gameObject, "spShadowBottom");
            item.spGold = UIChild<UISprite>(go, "spGold");
            item.tweenScale = Tween<TweenScale>(go);
            return go;
        }

        internal static GameObject BuildDailyRewardPanel()
        {
            // Builds the daily reward panel as a new root: the ready and waiting groups, the claim
            // and final-car buttons, calendar widgets, counters, and the scroll view whose grid
            // and day item prefab are stored on the controller.
            GUIPnDailyRewardController panel = new GameObject("pnDailyReward").AddComponent<GUIPnDailyRewardController>();
            GameObject go = panel.gameObject;
            panel.wdRewardReadyElements = UIChild<UIWidget>(go, "wdRewardReadyElements");
            // wdClaimElements is nested two levels down, under wdRewardReadyElements and then
            // wdBotElements.
            GameObject bot = UIChild(panel.wdRewardReadyElements.gameObject, "wdBotElements");
            panel.wdClaimElements = UIChild<UIWidget>(bot, "wdClaimElements");
            Button(panel.wdClaimElements.gameObject, panel, "Claim");
            UIChild<UIWidget>(panel.wdClaimElements.gameObject, "wdVideoReward");
            panel.wdRewardWaitingElements = UIChild<UIWidget>(go, "wdRewardWaitingElements");
            panel.wdFinalReward = UIChild<UIWidget>(go, "wdFinalReward");
            Button(panel.wdFinalReward.gameObject, panel, "GoToFinalCar");
            panel.wdCalendary1 = UIChild<UIWidget>(go, "wdCalendary1");
            panel.wdCalendary2 = UIChild<UIWidget>(go, "wdCalendary2");
            panel.wdCarUnlock = UIChild<UIWidget>(go, "wdCarUnlock");
            panel.lbCrono = UIChild<UILabel>(go, "lbCrono");
            // lbDay is an array holding a single label.
            panel.lbDay = new[] { UIChild<UILabel>(go, "lbDay") };
            panel.lbRewardedDayCount = UIChild<UILabel>(go, "lbRewardedDayCount");
            panel.scrollView = UIChild<UIScrollView>(go, "scrollView");
            panel.uiGrid = UIChild<UIGrid>(panel.scrollView.gameObject, "grid");
            panel.prefab = Engine.BuildPrefab(BuildDailyRewardItem);
            return go;
        }

        static GameObject BuildRouletteTile(GameObject parent)
        {
            // With a parent the tile is looked up as its wdRouletteInfo child; with null it is a
            // new root object, which is how the tile prefab at the end of BuildRoulettePanel is
            // made.
            GUIWdRouletteInfo tile = parent == null ? new GameObject("wdRouletteInfo").AddComponent<GUIWdRouletteInfo>() : UIChild<GUIWdRouletteInfo>(parent, "wdRouletteInfo");
            AddMargins(tile.gameObject, out tile.separationMarginLeft, out tile.separationMarginRight);
            tile.spPieceBorderWin = UIChild<UISprite>(tile.gameObject, "spPieceBorderWin");
            tile.infoReward = BuildInfoReward(tile.gameObject);
            return tile.gameObject;
        }

        /// <summary>
        /// The roulette: five tiles on a clipped strip, the spin, stop and claim buttons; the panel's opening
        /// tween loads the prizes when it ends.
        /// </summary>
        internal static GameObject BuildRoulettePanel()
        {
            RouletteController roulette = new GameObject("pnRoulette").AddComponent<RouletteController>();
            GameObject go = roulette.gameObject;
            TweenScale open = go.AddComponent<TweenScale>();
            // When the panel's opening TweenScale finishes, it calls LoadBasica on the roulette.
            open.onFinished.Add(new EventDelegate(roulette, "LoadBasica"));
            GameObject bot = UIChild(go, "wdBotElements");
            // Spin calls TirarRuletaGratis and stop calls ParaRuleta; all three buttons sit under
            // wdBotElements.
            Button(UIChild(bot, "wdSpinButton"), roulette, "TirarRuletaGratis");
            Button(UIChild(bot, "wdStopButton"), roulette, "ParaRuleta");
            UIWidget claim = UIChild<UIWidget>(bot, "wdClaimElements");
            Button(claim.gameObject, roulette, "Claim");
            UIChild<UIWidget>(claim.gameObject, "wdVideoReward");
            GameObject strip = BuildStrip(go, "wdStrip").gameObject;
            roulette.center = UIChild<UIWidget>(strip, "center");
            roulette.parentPrizes = UIChild(strip, "parentPrizes");
            roulette.uiGrid = roulette.parentPrizes.AddComponent<UIGrid>();
            roulette.positions = new GameObject[5];
            roulette.itemPrizes = new GUIWdRouletteInfo[5];
            // Fills five slots and five tiles by index; slot i sits at (i - 2) × 200 on x, so i =
            // 0 gives -400, i = 2 gives 0 at the strip centre and i = 4 gives 400.
            for (int i = 0; i < 5; i++)
            {
                roulette.positions[i] = UIChild(strip, "position" + i);
                roulette.positions[i].transform.localPosition = Vector3.right * (i - 2) * TileWidth;
                // Each tile is a child of parentPrizes and takes its slot's local position, so
                // tile i starts with the same local offset as position i.
                roulette.itemPrizes[i] = BuildRouletteTile(roulette.parentPrizes).GetComponent<GUIWdRouletteInfo>();
                roulette.itemPrizes[i].transform.localPosition = roulette.positions[i].transform.localPosition;
            }
            // The separate tile prefab is built with a null parent, so it is a standalone root
            // rather than a child of the strip.
            roulette.prefab = Engine.BuildPrefab(() => BuildRouletteTile(null));
            return go;
        }

        static GameObject BuildGachaCard()
        {
            // The card is a new root object for Engine.BuildPrefab to turn into the gacha reward
            // prefab.
            GUIWdGachaItem card = new GameObject("wdGachaItem").AddComponent<GUIWdGachaItem>();
            GameObject go = card.gameObject;
            card.boxCollider = go.AddComponent<BoxCollider2D>();
            // UIDragScrollView hands drags on the card to a scroll view; the rotation, position
            // and scale tweens are added stopped and stored on the card.
            card.dragScrollView = go.AddComponent<UIDragScrollView>();
            card.tweenRotationDown = Tween<TweenRotation>(go);
            card.tweenPosition = Tween<TweenPosition>(go);
            card.tweenScale = Tween<TweenScale>(go);
            AddMargins(go, out card.separationMarginLeft, out card.separationMarginRight);
            card.spShadowFaceDown = UIChild<UISprite>(go, "spShadowFaceDown");
            card.spFade = UIChild<UISprite>(go, "spFade");
            card.infoReward = BuildInfoReward(go);
            return go;
        }

        /// <summary>
        /// The gacha: the close button, the main view with the free and pay buttons over a strip of the
        /// possible prizes, the box (a tap opens it at once), and the cards of the prizes won with the
        /// button that pays to open again.
        /// </summary>
        internal static GameObject BuildGachaPanel()
        {
            // timeRewardShow is set to 0.5 and the card prefab is built before any of the panel's
            // UI is wired.
            GachaController gacha = new GameObject("pnGacha").AddComponent<GachaController>();
            GameObject go = gacha.gameObject;
            gacha.timeRewardShow = 0.5f;
            gacha.prefabGachaReward = Engine.BuildPrefab(BuildGachaCard);

            Button(UIChild(go, "wdCloseButton"), gacha, "CloseGachaButton");
            gacha.wdGachaMain = UIChild<UIWidget>(go, "wdGachaMain");
            gacha.wdGachaMain.gameObject.AddComponent<TweenAlpha>().enabled = false;
            gacha.wdPayButton = UIChild<UIWidget>(gacha.wdGachaMain.gameObject, "wdPayButton_50");
            // The pay and free buttons both call GachaFromMainButton; the pay button's child label
            // holds the amount.
            Button(gacha.wdPayButton.gameObject, gacha, "GachaFromMainButton");
            gacha.wdFreeButton = UIChild<UIWidget>(gacha.wdGachaMain.gameObject, "wdFreeButton");
            Button(gacha.wdFreeButton.gameObject, gacha, "GachaFromMainButton");
            gacha.lbAmount = UIChild<UILabel>(gacha.wdPayButton.gameObject, "lbAmount");
            gacha.lbCrono = UIChild<UILabel>(gacha.wdGachaMain.gameObject, "lbCrono");
            // The preview is a five-tile strip inside the main view; its AutoScroll starts
            // disabled.
            UIPanel preview = BuildStrip(gacha.wdGachaMain.gameObject, "wdPreview");
            gacha.autoScroll = preview.gameObject.AddComponent<AutoScroll>();
            gacha.autoScroll.enabled = false;
            gacha.firstPosition = UIChild(preview.gameObject, "firstPosition");
            // firstPosition is two tiles left of centre, x = -2 × 200 = -400, the leftmost of the
            // five visible slots.
            gacha.firstPosition.transform.localPosition = Vector3.left * 2f * TileWidth;
            gacha.parentPrizes = UIChild<UIGrid>(preview.gameObject, "parentPrizes");

            // The won-prize view fades with a stopped TweenAlpha; its finish group holds a second
            // wdPayButton_50, this one calling OpenAgainButton, and the lbAmountAgain label.
            gacha.wdGachaRewards = UIChild<UIWidget>(go, "wdGachaRewards");
            gacha.wdGachaRewards.gameObject.AddComponent<TweenAlpha>().enabled = false;
            gacha.gridGachaRewards = UIChild<UIGrid>(gacha.wdGachaRewards.gameObject, "gridGachaRewards");
            gacha.wdFinishElements = UIChild<UIWidget>(gacha.wdGachaRewards.gameObject, "wdFinishElements");
            Button(UIChild(gacha.wdFinishElements.gameObject, "wdPayButton_50"), gacha, "OpenAgainButton");
            gacha.lbAmountAgain = UIChild<UILabel>(gacha.wdFinishElements.gameObject, "lbAmountAgain");

            // The box view starts hidden, with a stopped fade.
            gacha.wdBoxAnimation = UIChild<UIWidget>(go, "wdBoxAnimation");
            gacha.wdBoxAnimation.gameObject.AddComponent<TweenAlpha>().enabled = false;
            gacha.wdBoxAnimation.gameObject.SetActive(false);
            // BoxAnimation goes on the spBox object, gets a reference back to the gacha
            // controller, and a tap on the box calls its StartAnimationByClic.
            gacha.boxAnimation = UIChild<UISprite>(gacha.wdBoxAnimation.gameObject, "spBox").gameObject.AddComponent<BoxAnimation>();
            gacha.boxAnimation.gachaController = gacha;
            Button(gacha.boxAnimation.gameObject, gacha.boxAnimation, "StartAnimationByClic");
            gacha.boxAnimation.spBody = UIChild<UISprite>(gacha.boxAnimation.gameObject, "spBody");
            gacha.boxAnimation.spFlare = UIChild<UISprite>(gacha.boxAnimation.gameObject, "spFlare");
            Tween<TweenAlpha>(gacha.boxAnimation.spFlare.gameObject);
            // The box animation's timing and frame count are fixed here: 0.5 delay at start and at
            // finish, 1 for duration and 8 for tapaSprites.
            gacha.boxAnimation.delayStart = 0.5f;
            gacha.boxAnimation.delayFinish = 0.5f;
            gacha.boxAnimation.duration = 1f;
            gacha.boxAnimation.tapaSprites = 8;
            return go;
        }
    }
}
