/*
 * Checks the reward systems inside the running game. These are the daily reward ladder, the gacha
 * box, the roulette, blueprint pickups and bulleye targets in the city, and each car's trunk,
 * which collects target rewards and counts down its own timer. OnlyPrize makes draws predictable
 * by zeroing every weight but one on the shared economy data before the draw. PassOffline fakes
 * time away by rewriting ManagerTime's saved last time between a pause and a resume, and Restart
 * resets the engine so only saved preferences carry over. Panels are driven by tapping scene
 * paths, and payouts are checked as balance differences.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class RewardsTests : GameTest
{
    static ManagerDailyReward Daily => Singleton<ManagerDailyReward>.instance;
    static ManagerGacha Gacha => Singleton<ManagerGacha>.instance;
    static ManagerRoulette Roulette => Singleton<ManagerRoulette>.instance;
    static EconomyModel.GachaDAO GachaData => Singleton<EconomyManager>.instance.gachaDAO;
    static EconomyModel.RouletteDAO RouletteData => Singleton<EconomyManager>.instance.rouletteDAO;
    static ManagerBluePrint BluePrints => Singleton<ManagerBluePrint>.instance;
    static ManagerBulleye Bulleyes => Singleton<ManagerBulleye>.instance;
    /// <summary>
    /// Trunk is read anew on each use, so after a restart it follows the car selected at that
    /// moment.
    /// </summary>
    static CarTrunkChronometer Trunk => Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer;

    /// <summary>Makes one prize of the list the only one drawn.</summary>
    static Prize OnlyPrize(Prize[] prizes, int index)
    {
        // Weight 1 for the chosen index and 0 for every other leaves a weighted draw only one
        // outcome. The weights are changed in place on the DAO's array, so they stay set for the
        // rest of the test.
        for (int i = 0; i < prizes.Length; i++)
        {
            prizes[i].weight = i == index ? 1f : 0f;
        }
        return prizes[index];
    }

    static int Balance(CurrencyType currency) => Singleton<ManagerBilling>.instance.GetBalance(currency);

    static void StartGame()
    {
        GameScenes.Start();
        // The menu is ready once its scene is active and no LoadingScene remains, waited for up to
        // 10 s.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "1MainMenu" && Object.FindObjectOfType<LoadingScene>() == null, 10f));
    }

    static void Restart()
    {
        // Only what was saved survives this reset, which is what the restart tests check.
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        StartGame();
    }

    /// <summary>The game goes to the background and comes back after the given time.</summary>
    static void PassOffline(TimeSpan time)
    {
        // The saved time is written between pause and resume so the resume reads it as the last
        // time and counts the span as elapsed. Invariant culture keeps the binary DateTime text
        // readable regardless of the machine's culture.
        Engine.ApplicationPause(true);
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_ManagerTime_LAST_TIME",
            DateTime.Now.Subtract(time).ToBinary().ToString(CultureInfo.InvariantCulture));
        Engine.ApplicationPause(false);
    }

    /// <summary>
    /// The path reaches the claim group of the cloned daily-reward panel; tapping it makes the
    /// plain, undoubled claim.
    /// </summary>
    const string DailyClaim = "UIRootMainMenu/pnDailyReward(Clone)/wdRewardReadyElements/wdBotElements/wdClaimElements";

    static GUIPnDailyRewardController OpenDailyReward()
    {
        // The panel opens by itself on the main menu, so the test waits up to 2 s for rewardIsOpen
        // before looking up the controller.
        Assert.True(Engine.RunUntil(() => Daily.rewardIsOpen, 2f));
        return Object.FindObjectOfType<GUIPnDailyRewardController>();
    }

    [Fact]
    public void DailyRewardOpensOnTheMainMenuAndClaimGivesTheDaysPrizeOnceADay()
    {
        StartGame();
        GUIPnDailyRewardController panel = OpenDailyReward();
        // On the first day the video option for a doubled reward is hidden.
        Assert.False(panel.transform.Find("wdRewardReadyElements/wdBotElements/wdClaimElements/wdVideoReward").gameObject.activeSelf);
        int gold = Balance(CurrencyType.HARD_CURRENCY);

        Tap(DailyClaim);
        // Day one pays 50 hard currency and marks actives[0] as CLAIMED, which hides the ready
        // elements.
        Assert.Equal(gold + 50, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(DailyRewardStates.CLAIMED, Daily.data.actives[0]);
        Assert.False(panel.wdRewardReadyElements.gameObject.activeSelf);

        // A day away moves current to 1 and shows the ready elements again.
        PassOffline(TimeSpan.FromDays(1));
        Assert.Equal(1, Daily.data.current);
        Assert.True(panel.wdRewardReadyElements.gameObject.activeSelf);
        int blueprints = Balance(CurrencyType.BLUE_PRINT_1);
        // The doubled claim finishes after its video, so the CLAIMED state is awaited before the
        // blueprint balance is checked for a rise of 4.
        panel.ClaimX2();
        Assert.True(Engine.RunUntil(() => Daily.data.actives[1] == DailyRewardStates.CLAIMED, 2f));
        Assert.Equal(blueprints + 4, Balance(CurrencyType.BLUE_PRINT_1));

        // After the restart, day index 1 stays claimed and nothing is available until another day
        // passes.
        Restart();
        Assert.Equal(1, Daily.data.current);
        Assert.Equal(DailyRewardStates.CLAIMED, Daily.data.actives[1]);
        Assert.False(Daily.isDailyRewardAvailable);
        Assert.Equal(blueprints + 4, Balance(CurrencyType.BLUE_PRINT_1));
    }

    [Fact]
    public void TheLastDayOfTheFirstLadderGivesItsCarThenANewLadderStarts()
    {
        StartGame();
        GUIPnDailyRewardController panel = OpenDailyReward();
        // Six claims, each followed by a day away, reach day index 6. There the panel shows a car
        // unlock instead of the claim elements.
        for (int day = 0; day < 6; day++)
        {
            Tap(DailyClaim);
            PassOffline(TimeSpan.FromDays(1));
        }
        Assert.True(panel.wdCarUnlock.gameObject.activeSelf);
        Assert.False(panel.wdClaimElements.gameObject.activeSelf);
        CarInfo car = Singleton<ManagerCarInfo>.instance.GetCarInfoById(14);
        Assert.False(car.IsUnlock());

        // Clicking the seventh cell of the grid must unlock car 14 within 6 s, close the panel and
        // clear isFirstTime.
        panel.uiGrid.transform.GetChild(6).gameObject.SendMessage("OnClick");
        Assert.True(Engine.RunUntil(() => car.IsUnlock(), 6f));
        Assert.False(Daily.rewardIsOpen);
        Assert.False(Daily.data.isFirstTime);

        // The next day restarts the ladder at index 0 with the economy data's own rewards list,
        // the same object rather than a copy.
        PassOffline(TimeSpan.FromDays(1));
        Assert.Equal(0, Daily.data.current);
        Assert.Equal(DailyRewardStates.CURRENT, Daily.data.actives[0]);
        Assert.Same(Singleton<EconomyManager>.instance.dailyRewardDAO.rewards, Daily.data.rewards);
    }

    [Fact]
    public void MissingADayStartsTheLadderAgain()
    {
        StartGame();
        OpenDailyReward();
        Tap(DailyClaim);
        PassOffline(TimeSpan.FromDays(1));
        Assert.Equal(1, Daily.data.current);

        // After one day current is 1; then 1.5 days away skip a day. The ladder falls back to
        // index 0 with day 0 current, day 1 not reached, and a reward available again.
        PassOffline(TimeSpan.FromDays(1.5));
        Assert.Equal(0, Daily.data.current);
        Assert.Equal(DailyRewardStates.CURRENT, Daily.data.actives[0]);
        Assert.Equal(DailyRewardStates.NOT_REACHED, Daily.data.actives[1]);
        Assert.True(Daily.isDailyRewardAvailable);
    }

    const string GachaPanel = "UIRootMainMenu/Camera/pnGacha(Clone)/";

    static GachaController OpenGacha()
    {
        Tap("wdGacha");
        // The controller is taken from its static instance rather than from the tapped button.
        return GachaController.instance;
    }

    [Fact]
    public void TheFreeGachaBoxOpensWhenItsTimerAllowsAndEachRevealedCardGivesItsPrize()
    {
        StartGame();
        // The free box becomes available shortly after start, and only then is the free button
        // shown.
        Assert.True(Engine.RunUntil(() => Gacha.isItemAvailable, 2f));
        GachaController gacha = OpenGacha();
        Assert.True(gacha.wdFreeButton.gameObject.activeSelf);
        Prize prize = OnlyPrize(GachaData.prizes, 0);
        int gold = Balance(CurrencyType.HARD_CURRENCY);

        Tap(GachaPanel + "wdGachaMain/wdFreeButton");
        // Taking the free box clears isItemAvailable at once, before any reward is revealed.
        Assert.False(Gacha.isItemAvailable);
        Tap(GachaPanel + "wdBoxAnimation/spBox");
        // The rewards must show within 1.6 s of tapping the box, then all cards are revealed.
        Assert.True(Engine.RunUntil(() => gacha.wdGachaRewards.gameObject.activeSelf, 1.6f));
        Assert.True(Engine.RunUntil(() => gacha.wdFinishElements.gameObject.activeInHierarchy, 10f));
        // All five cards draw the only weighted prize, so the balance rises by five times its
        // amount, and every card must end in the SHOWN state.
        Assert.Equal(gold + 5 * prize.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.All(gacha.gridGachaRewards.GetChildList(), card => Assert.Equal(ItemState.SHOWN, card.GetComponent<GUIWdGachaItem>().currentState));

        // Five more seconds add nothing and the grid still holds exactly five cards, so revealing
        // pays only once.
        Engine.Run(5f);
        Assert.Equal(gold + 5 * prize.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(5, gacha.gridGachaRewards.GetChildList().Count);
    }

    [Fact]
    public void APaidGachaBoxCostsItsPriceAndIsRefusedWithoutIt()
    {
        StartGame();
        Assert.True(Engine.RunUntil(() => Gacha.isItemAvailable, 2f));
        // Using up the free box makes the pay button show instead of the free one.
        Gacha.TakeItem();
        GachaController gacha = OpenGacha();
        Assert.True(gacha.wdPayButton.gameObject.activeSelf);
        Prize prize = OnlyPrize(GachaData.prizes, 1);
        int blueprints = Balance(prize.currencyType);

        // The starting hard-currency balance is 0, as the later assert of 10 implies. The pay tap
        // therefore opens no rewards and raises a GUIWdNotifyHC notice.
        Tap(GachaPanel + "wdGachaMain/wdPayButton_50");
        Engine.Run(3f);
        Assert.False(gacha.wdGachaRewards.gameObject.activeSelf);
        Assert.NotNull(Object.FindObjectOfType<GUIWdNotifyHC>());

        // Given price + 10, the purchase leaves exactly 10, so the price is charged once.
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, GachaData.price.amount + 10);
        Tap(GachaPanel + "wdGachaMain/wdPayButton_50");
        Assert.Equal(10, Balance(CurrencyType.HARD_CURRENCY));
        Assert.True(Engine.RunUntil(() => gacha.wdFinishElements.gameObject.activeInHierarchy, 10f));
        Assert.Equal(blueprints + 5 * prize.amount, Balance(prize.currencyType));
        Assert.False(Gacha.isItemAvailable);

        // The price is given again and the finish screen's pay button is tapped; a balance of 10
        // again means a second box was bought for the same price.
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, GachaData.price.amount);
        Tap(GachaPanel + "wdGachaRewards/wdFinishElements/wdPayButton_50");
        Assert.Equal(10, Balance(CurrencyType.HARD_CURRENCY));
    }

    const string RouletteButtons = "UIRootMainMenu/pnRoulette(Clone)/wdBotElements/";

    static RouletteController OpenRoulette()
    {
        // The roulette opens by itself on the main menu; one frame is run after it opens before
        // the controller is looked up.
        Assert.True(Engine.RunUntil(() => Roulette.rouletteIsOpen, 3f));
        Engine.Frame();
        return Object.FindObjectOfType<RouletteController>();
    }

    static Prize SpinAndStop()
    {
        Prize taken = null;
        // The event is static and the handler stays subscribed, so any prize taken after this
        // point is caught. The wheel spins for 2.5 s before stop, then has up to 20 s to hand out
        // its prize.
        RouletteController.OnPrizeTaked += prize => taken = prize;
        Tap(RouletteButtons + "wdSpinButton");
        Engine.Run(2.5f);
        Tap(RouletteButtons + "wdStopButton");
        Assert.True(Engine.RunUntil(() => taken != null, 20f));
        return taken;
    }

    [Fact]
    public void TheFreeSpinStopsOnThePrizeDrawnAndClaimGivesIt()
    {
        StartGame();
        RouletteController roulette = OpenRoulette();
        Assert.False(roulette.transform.Find("wdBotElements/wdClaimElements/wdVideoReward").gameObject.activeSelf);
        Prize prize = OnlyPrize(RouletteData.prizes, 1);
        int blueprints = Balance(prize.currencyType);

        // The prize handed out must be the one OnlyPrize left drawable.
        Assert.Same(prize, SpinAndStop());
        // The winning tile is the one with its win border on; it must sit at the centre's x and
        // show "x" followed by the amount.
        GUIWdRouletteInfo winner = Array.Find(roulette.itemPrizes, tile => tile.spPieceBorderWin.gameObject.activeSelf);
        Assert.Equal(roulette.center.transform.position.x, winner.transform.position.x, 3);
        Assert.Equal("x" + prize.amount, winner.infoReward.lbAmount.text);
        // Until claimed, the prize is kept as prizeNotClaimed.
        Assert.Same(prize, Roulette.prizeNotClaimed);

        // Tapping the claim group ends the roulette for now and shows the waiting mark on the
        // daily rewards button. The payout arrives within 1 s and clears prizeNotClaimed.
        Tap(RouletteButtons + "wdClaimElements");
        Assert.False(Roulette.isRouletteAvailable);
        Assert.True(GUIWdTopBar.instance.dailyRewardsButton.wdDailyWaiting.gameObject.activeSelf);
        Assert.True(Engine.RunUntil(() => Balance(prize.currencyType) == blueprints + prize.amount, 1f));
        Assert.Null(Roulette.prizeNotClaimed);
    }

    [Fact]
    public void EachPrizeIsDrawnByItsWeightHoweverOftenTheStripShowsIt()
    {
        StartGame();
        RouletteController roulette = OpenRoulette();
        // Every prize gets an equal weight.
        Array.ForEach(RouletteData.prizes, prize => prize.weight = 1f);
        Dictionary<int, int> wins = new Dictionary<int, int>();
        for (int spin = 0; spin < 600; spin++)
        {
            Tap(RouletteButtons + "wdSpinButton");
            // premioGanador is read straight after each spin tap with no stop tap, which shows the
            // winner is chosen on the spin itself.
            wins[roulette.premioGanador.id] = wins.GetValueOrDefault(roulette.premioGanador.id) + 1;
        }
        // Each prize must win 70 to 130 of the 600 spins, however many strip tiles show it. A
        // prize with no win at all counts as 0 and fails.
        Assert.All(RouletteData.prizes, prize => Assert.InRange(wins.GetValueOrDefault(prize.id), 70, 130));
    }

    [Fact]
    public void AnUnclaimedSpinIsKeptOverARestartAndDoubledByAVideo()
    {
        StartGame();
        RouletteController roulette = OpenRoulette();
        Prize prize = OnlyPrize(RouletteData.prizes, 0);
        SpinAndStop();
        int gold = Balance(CurrencyType.HARD_CURRENCY);

        Restart();
        roulette = OpenRoulette();
        // The unclaimed prize comes back after the restart and is shown on the tile at index 2.
        Assert.Equal(prize.id, roulette.premioGanador.id);
        Assert.Equal("x" + prize.amount, roulette.itemPrizes[2].infoReward.lbAmount.text);
        // The doubled claim finishes after the video and pays twice the amount, for example 2 × 50
        // = 100 for a prize of 50.
        roulette.DoubleClaim();
        Assert.True(Engine.RunUntil(() => Roulette.prizeNotClaimed == null, 2f));
        Assert.Equal(gold + 2 * prize.amount, Balance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void ASpinSavedFromTheCloudIsReadOnTheAutoLoadSignal()
    {
        StartGame();
        Assert.Null(Roulette.prizeNotClaimed);
        Prize prize = RouletteData.prizes[2];
        // The prize is stored as JSON under the bundle id plus _ManagerRoulette_PRIZE_NOT_CLAIMED;
        // the auto-load signal alone must make ManagerRoulette read it, with no restart.
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_ManagerRoulette_PRIZE_NOT_CLAIMED", JsonUtility.ToJson(prize));

        AutoLoad.LaunchAutoLoad();
        Assert.Equal(prize.id, Roulette.prizeNotClaimed.id);
        Assert.Equal(prize.amount, Roulette.prizeNotClaimed.amount);
    }

    static void EnableUIRoot(MainScene scene)
    {
        // This fakes a scene change: it sets the SceneLoader's current main scene and adds a fresh
        // UI root named after it, without loading any scene.
        Object.FindObjectOfType<SceneLoader>().currentMainScene = scene;
        new GameObject("UIRoot" + scene).AddComponent<UIRootController>();
    }

    [Fact]
    public void TheRouletteStillOpensOnceIfTheSceneChangedBeforeItsFirstShow()
    {
        GameScenes.Start();
        Assert.True(Engine.RunUntil(() => UIRootController.currentUIRoot != null, 10f));
        // The game scene is entered before the roulette's first showing; the roulette becomes
        // available but must not open there.
        EnableUIRoot(MainScene.GAME);
        Assert.True(Engine.RunUntil(() => Roulette.isRouletteAvailable, 3f));
        Engine.Run(0.5f);
        Assert.False(Roulette.rouletteIsOpen);

        // Back in the main menu it opens. After the daily rewards button is tapped, a further
        // main-menu root must not bring the roulette back, so it shows once.
        EnableUIRoot(MainScene.MAIN_MENU);
        Assert.True(Engine.RunUntil(() => Roulette.rouletteIsOpen, 1f));
        Tap("wdDailyRewardsButton");
        EnableUIRoot(MainScene.MAIN_MENU);
        Engine.Run(1f);
        Assert.False(Roulette.rouletteIsOpen);
    }

    /// <summary>Drives off from the main menu in the selected car.</summary>
    static Collider GoToGame()
    {
        Tap("btnGarage");
        Tap("UIRootMainMenu/Camera/Garage/wdDriveButton");
        // Waits for the 2Game scene, the city scene being loaded and no loading screen. The first
        // collider under the selected car is returned so that triggers can be fed with it.
        Assert.True(Engine.RunUntil(() => SceneManager.GetActiveScene().name == "2Game" && SceneManager.GetSceneByName(GameScenes.CityScene).isLoaded
            && Object.FindObjectOfType<LoadingScene>() == null, 10f));
        return Singleton<ManagerCarLoader>.instance.selectedCarTransform.GetComponentInChildren<Collider>();
    }

    [Fact]
    public void ABlueprintPickupGivesItsBlueprintThroughTheCardAndComesBackAfterItsTimer()
    {
        StartGame();
        Collider car = GoToGame();
        // The first active blueprint is taken, and its pickup is found by the spawner name
        // carrying its id.
        BluePrintInfo info = BluePrints.bluePrintsAvailables.Find(x => x.isActive);
        BluePrintInfoTrigger pickup = GameObject.Find("BluePrintSpawner_" + info.id + "/blueprint").GetComponent<BluePrintInfoTrigger>();
        int blueprints = Balance(info.currencyType);
        Assert.True(pickup.myCollider.enabled);

        // Touching the pickup hides its body. A second later the blueprint card is up and the game
        // is paused at timeScale 0.
        pickup.SendMessage("OnTriggerEnter", car);
        Assert.False(pickup.body.activeSelf);
        Engine.Run(1f);
        Assert.Equal(0f, Time.timeScale);
        // Tapping the item pays one blueprint in that spawner's currency; Continue, after 1.1 s,
        // resumes at timeScale 1.
        Tap("UIRoot2Game/pnBluePrint/wdBluePrint/wdBluePrintItem");
        Assert.Equal(blueprints + 1, Balance(info.currencyType));
        Engine.Run(1.1f);
        Tap("UIRoot2Game/pnBluePrint/wdBluePrint/wdContinue");
        Assert.Equal(1f, Time.timeScale);

        // After 1.1 hours away, two blueprints are active and uncollected again, the one just
        // taken included.
        PassOffline(TimeSpan.FromHours(1.1));
        Assert.Equal(2, BluePrints.bluePrintsAvailables.FindAll(x => x.isActive && !x.collected).Count);
    }

    [Fact]
    public void TheBlueprintsOutAreDrawnOnceWithTheirSpawnersCurrencyAndKeptOverARestart()
    {
        StartGame();
        List<BluePrintInfo> drawn = BluePrints.bluePrintsAvailables.FindAll(x => x.isActive);
        // Two blueprints are drawn, and each pays the CurrencyType whose numeric value equals its
        // spawner id.
        Assert.Equal(2, drawn.Count);
        Assert.All(drawn, x => Assert.Equal((CurrencyType)x.id, x.currencyType));

        Restart();
        // The same ids, in the same order, are active after the restart, so the draw is stored
        // rather than redone.
        Assert.Equal(drawn.ConvertAll(x => x.id), BluePrints.bluePrintsAvailables.FindAll(x => x.isActive).ConvertAll(x => x.id));
    }

    static GameObject Target(int id) => GameObject.Find("BulleyeSpawner_" + id + "/bulleye");

    [Fact]
    public void TargetsOfBothClustersAppearAndAHitPutsItsTiersRewardInTheTrunk()
    {
        StartGame();
        Collider car = GoToGame();
        List<BulleyeInfo> active = Bulleyes.bulleyesClusters.FindAll(x => x.isBulleyeActive);
        Assert.Contains(active, x => x.cluster == 2);
        // The type is 1-based: a target of type 2 shows child 1 of its body and pays
        // rewardByType[1].
        Assert.All(active, x => Assert.True(Target(x.id).transform.Find("body").GetChild((int)x.type - 1).gameObject.activeSelf));
        BulleyeInfo info = active[0];
        int reward = Singleton<EconomyManager>.instance.bulleyesDAO.rewardByType[(int)info.type - 1];

        // A hit puts the reward straight into the selected car's trunk. The pickup effect shows
        // "+" and the reward after a second.
        Target(info.id).SendMessage("OnTriggerEnter", car);
        Assert.Equal(reward, Trunk.amount);
        Engine.Run(1f);
        Assert.Equal("+" + reward, Object.FindObjectOfType<GUIWdBulleyePickedEffect>().lbAmount.text);

        Restart();
        // After the restart the trunk amount is read through the car info looked up by the
        // selected id, and the target stays collected. 1.1 hours away then clear every collected
        // flag.
        Assert.Equal(reward, Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID).carTrunkChronometer.amount);
        Assert.True(Bulleyes.getCollectionableById(info.id).collected);
        PassOffline(TimeSpan.FromHours(1.1));
        Assert.False(Bulleyes.bulleyesClusters.Exists(x => x.collected));
    }

    [Fact]
    public void ACorruptSavedTargetLoadsEmptyAndTheOthersKeepTheirState()
    {
        StartGame();
        BulleyeInfo first = Bulleyes.bulleyesClusters[0];
        List<int> active = Bulleyes.bulleyesClusters.FindAll(x => x.isBulleyeActive && x != first).ConvertAll(x => x.id);
        // Truncated JSON is stored under the first target's key, made of the bundle id,
        // _BulleyeInfo__, the id, a dot and the cluster. That target must load with type NONE,
        // while the others keep their active flags in the same order.
        Singleton<ManagerPlayerPrefs>.instance.SetString(Application.bundleIdentifier + "_BulleyeInfo__" + first.id + "." + first.cluster, "{\"type\":");

        Restart();
        Assert.Equal(active, Bulleyes.bulleyesClusters.FindAll(x => x.isBulleyeActive).ConvertAll(x => x.id));
        Assert.Equal(BulleyesRewardType.NONE, Bulleyes.getCollectionableById(first.id).type);
    }

    [Fact]
    public void AFullTrunkTakesOnlyWhatFitsAndNoMoreHits()
    {
        StartGame();
        // Cluster 1's rewards are reloaded and the trunk is filled to one below its size. The hit
        // on target 1 can then add only what fits, however large its reward.
        foreach (BulleyeInfo target in Bulleyes.getCollectionablesByCluster(1))
        {
            target.ReloadReward();
        }
        Trunk.PickItem(Trunk.trunk.size - 1);
        Collider car = GoToGame();
        BulleyeInfoTrigger second = Target(2).GetComponent<BulleyeInfoTrigger>();

        Target(1).SendMessage("OnTriggerEnter", car);
        Assert.Equal(Trunk.trunk.size, Trunk.amount);
        // With the trunk full, target 2's collider is off, and a hit sent to it directly must
        // still collect nothing.
        Assert.False(second.myCollider.enabled);
        second.SendMessage("OnTriggerEnter", car);
        Assert.False(Bulleyes.getCollectionableById(2).collected);
    }

    [Fact]
    public void TheTrunkFillsWhileDrivingAndItsRewardIsClaimedFromThePopup()
    {
        StartGame();
        Collider car = GoToGame();
        GUIWdCarTrunkGame widget = Object.FindObjectOfType<GUIWdCarTrunkGame>();
        Target(Bulleyes.bulleyesClusters.Find(x => x.isBulleyeActive).id).SendMessage("OnTriggerEnter", car);
        Engine.Run(1.1f);
        // The widget shows the amount, a slash and the trunk size once the hit has been counted.
        Assert.Equal(Trunk.amount + "/" + Trunk.trunk.size, widget.lbInfo.text);
        int gold = Balance(CurrencyType.HARD_CURRENCY);
        // The reward is the conversion factor times the trunk amount, truncated to an int: a
        // factor of 2.5 with 3 in the trunk gives 7.
        int reward = (int)(Singleton<EconomyManager>.instance.carDAO.GetConversionFactorBadgesSC() * Trunk.amount);

        // The popup pauses the game. Its claim pays the reward, empties the trunk, resumes at
        // timeScale 1 and shows the waiting widget.
        Tap("UIRoot2Game/pnHUD_2/wdCarTrunk");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(reward.ToString(), Object.FindObjectOfType<GUIWdCarTrunkPopUp>().lbReward.text);
        Tap("UIRoot2Game/pnCarTrunkPopUp/wdProgress/btClaim");
        Assert.Equal(gold + reward, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(0, Trunk.amount);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(widget.wdWaitingTrunk.gameObject.activeSelf);
    }

    [Fact]
    public void EachUnlockedCarsTrunkCountsDownItsLevelsTime()
    {
        StartGame();
        CarInfo car = Singleton<ManagerCarInfo>.instance.GetCarInfoById(1);
        CarInfo locked = Singleton<ManagerCarInfo>.instance.GetCarInfoById(2);
        Assert.True(car.IsUnlock() && !locked.IsUnlock());
        CarTrunkChronometer trunk = car.carTrunkChronometer;
        // A claim at zero price starts each trunk's timer, but only the unlocked car's timer
        // counts down.
        trunk.Claim(new Price(0, CurrencyType.HARD_CURRENCY));
        locked.carTrunkChronometer.Claim(new Price(0, CurrencyType.HARD_CURRENCY));
        PassOffline(TimeSpan.FromMinutes(30));
        // Thirty minutes is 1800 s, so time left is trunk.time minus 1800, within 2 s either way.
        Assert.InRange(trunk.timeLeft, trunk.trunk.time - 1802f, trunk.trunk.time - 1798f);
        Assert.Equal(locked.carTrunkChronometer.trunk.time, locked.carTrunkChronometer.timeLeft);

        CarInfo available = null;
        // The event is static; one more hour must finish car 1's timer and raise it with that car.
        CarTrunkChronometer.OnCarTrunkAvailable += c => available = c;
        PassOffline(TimeSpan.FromHours(1));
        Assert.Same(car, available);
        int size = trunk.trunk.size;
        // Raising the car's level must give it a bigger trunk.
        car.carProgress.IncreaseLevel();
        Assert.True(trunk.trunk.size > size);
    }

    [Fact]
    public void ATargetsTierIsDrawnByItsWeightsAndEachClusterGetsItsCountPerTier()
    {
        StartGame();
        EconomyModel.BulleyesDAO data = Singleton<EconomyManager>.instance.bulleyesDAO;
        // Tier 1's percentages are set to 0, 0, 1, and the asserts expect every active tier-1
        // target to be GOLD.
        data.percentageByTier[0].values = new[] { 0, 0, 1 };
        foreach (int cluster in new[] { 1, 2 })
        {
            // Reload redraws the cluster after the change, so the draw uses the new percentages.
            Bulleyes.Reload(cluster);
            BulleyeInfo[] targets = Bulleyes.getCollectionablesByCluster(cluster);
            for (int tier = 1; tier <= 3; tier++)
            {
                BulleyeInfo[] active = Array.FindAll(targets, x => x.tier == tier && x.isBulleyeActive);
                // The active count for each tier must match the cluster's available count at index
                // tier - 1.
                Assert.Equal(data.GetNumberOfItemAvailableByCluster(cluster)[tier - 1], active.Length);
                Assert.All(active, x => Assert.True(tier > 1 || x.type == BulleyesRewardType.GOLD));
            }
        }
    }

    [Fact]
    public void OfflineTheTrunkWidgetShowsDashesForAnEmptiedTimer()
    {
        StartGame();
        // Going offline before entering the game makes the trunk widget show dashes instead of a
        // time.
        Application.internetReachability = NetworkReachability.NotReachable;
        GoToGame();
        Assert.Equal("--:--:--", Object.FindObjectOfType<GUIWdCarTrunkGame>().lbInfo.text);
    }
}
