/*
 * Drives the garage, car prize, upgrade, workshop and top-bar flows through their real scenes and
 * checks what each screen and manager ends up holding. Each test boots the game with StartGame and
 * waits for the main menu; Tap presses a named button, and Engine runs frames until a condition
 * holds or a time limit passes. Restart resets the engine over the game's two assemblies and boots
 * again, so anything checked after it must come back through a fresh boot. The helpers read the
 * shared singletons (car loader, car info, billing, workshop) and the garage controller's current
 * instance.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CarsTests : GameTest
{
    /// <summary>
    /// Read on each use rather than cached, so it follows whichever instance the current main menu
    /// holds.
    /// </summary>
    static GUIControllerGarage Garage => GUIControllerGarage.instance;

    /// <summary>
    /// A scene counts as shown only once it is the active one and no LoadingScene object is left,
    /// so a test does not act on a scene still behind the loading screen.
    /// </summary>
    static bool SceneShown(string name) =>
        SceneManager.GetActiveScene().name == name && Object.FindObjectOfType<LoadingScene>() == null;

    /// <summary>
    /// Fails the test unless the main menu shows within ten seconds of game time.
    /// </summary>
    static void StartGame()
    {
        GameScenes.Start();
        Assert.True(Engine.RunUntil(() => SceneShown("1MainMenu"), 10f));
    }

    /// <summary>
    /// Checks made after this go through a fresh boot, so they pass only on what the game saved.
    /// </summary>
    static void Restart()
    {
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        StartGame();
    }

    static CarInfo Car(int id) => Singleton<ManagerCarInfo>.instance.GetCarInfoById(id);

    /// <summary>
    /// Holds the IDs of the cars standing in the garage scene, sorted so the comparison does not
    /// depend on the order objects are found in. At first only car 1 stands there, and an unlocked
    /// car joins it.
    /// </summary>
    static int[] ParkedCars() => Object.FindObjectsOfType<GarageCar>().Select(x => x.carInfo.ID).OrderBy(x => x).ToArray();

    /// <summary>
    /// Checks every place where the garage shows car id. The garage's selection and its icon sprite
    /// ("CarIcon" + id) always show it. The car loader's selection, the drive button and the
    /// progress panel follow it only when the car is unlocked; when it is locked, the locked panel
    /// shows instead.
    /// </summary>
    static void AssertShown(int id, bool locked)
    {
        Assert.Equal(id, Garage.GetSelectedCarInfo().ID);
        Assert.Equal(!locked, Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID == id);
        Assert.Equal("CarIcon" + id, Garage.spCarIcon.GetComponent<UISprite>().spriteName);
        Assert.Equal(locked, Garage.wdLocked.gameObject.activeSelf);
        Assert.Equal(!locked, Garage.wdDriveButton.gameObject.activeSelf);
        Assert.Equal(!locked, Garage.pnCarProgress.gameObject.activeSelf);
    }

    /// <summary>
    /// Sets the car loader's car before loading, so the workshop opens on that car. It then waits
    /// for the scene and runs one more frame before looking up the controller.
    /// </summary>
    static GUIControllerWorkshop OpenWorkshop(int carId)
    {
        Singleton<ManagerCarLoader>.instance.selectedCarInfo = Car(carId);
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.WORKSHOP, true);
        Assert.True(Engine.RunUntil(() => SceneShown("4Workshop"), 10f));
        Engine.Frame();
        return Object.FindObjectOfType<GUIControllerWorkshop>();
    }

    /// <summary>
    /// Returns the colour entry the workshop manager holds for a part and a colour name; the tests
    /// compare its high material by reference with what a renderer wears.
    /// </summary>
    static ColorInfo Paint(CarPart part, string name) => Singleton<ManagerWorkshop>.instance.GetColorInfo(part, name);

    // ---- job 4: garage ----

    [Fact]
    public void GarageWalksEveryCarAndShowsTheLockedOnesLocked()
    {
        StartGame();
        Assert.True(GUIControllerMainMenu.instance.isMenuEnable);
        Tap("btnGarage");
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
        AssertShown(1, false);
        Assert.Equal(new[] { 1 }, ParkedCars());

        // From car 1, the next button shows car 2, which is locked. Two previous taps then go 2 →
        // 1 → 14, wrapping round to the last car.
        Tap("btnNextCar");
        AssertShown(2, true);
        Tap("btnPreviousCar");
        Tap("btnPreviousCar");
        AssertShown(14, true);
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }

    [Fact]
    public void TheCarChosenInTheGarageIsTheOneDriven()
    {
        StartGame();
        // Unlocking car 3 before the garage opens makes it stand beside car 1.
        Car(3).Unlock();
        Tap("btnGarage");
        Assert.Equal(new[] { 1, 3 }, ParkedCars());
        Tap("btnPreviousCar");
        Tap("btnPreviousCar");
        AssertShown(3, false);

        // Driving must carry car 3 into the game scene, both as the loader's chosen info and as
        // the car status built for it.
        Tap("wdDriveButton");
        Assert.True(Engine.RunUntil(() => SceneShown("2Game"), 10f));
        Assert.Equal(3, Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID);
        Assert.Equal(3, Singleton<ManagerCarLoader>.instance.selectedCarStatus.carID);
    }

    [Fact]
    public void TheCarDenyPopupOfTheGameShowsThatCarInTheGarage()
    {
        StartGame();
        Tap("btnGarage");
        Tap("wdDriveButton");
        Assert.True(Engine.RunUntil(() => SceneShown("2Game"), 10f));

        // The popup is raised directly for locked car 2, and closing it must destroy it; a second
        // popup is then used to take the garage button.
        Singleton<ManagerPopUps>.instance.LaunchCarDeny(2);
        Tap("btnClose");
        Assert.Null(Object.FindObjectOfType<GUIWdCarDeny>());
        Singleton<ManagerPopUps>.instance.LaunchCarDeny(2);
        // The garage button leaves the game for the main menu and opens the garage on the denied
        // car, shown as locked.
        Tap("wdButtonGarage");
        Assert.True(Engine.RunUntil(() => SceneShown("1MainMenu") && GUIControllerMainMenu.instance.isGarageEnable, 10f));
        AssertShown(2, true);
    }

    // ---- job 5: a car prize ----

    [Fact]
    public void ACarPrizeShowsTheCarInTheGarageAndUnlocksItForGood()
    {
        StartGame();
        // A blueprint prize for car 14 selects that car in the garage at once but unlocks it only
        // later: within six seconds the garage opens with car 14 unlocked and parked.
        new PrizeUnlockCar(CurrencyType.BLUE_PRINT_14, 1, 1f, 7).Give();
        Assert.Equal(14, Garage.GetSelectedCarInfo().ID);
        Assert.False(Car(14).IsUnlock());

        Assert.True(Engine.RunUntil(() => GUIControllerMainMenu.instance.isGarageEnable, 6f));
        AssertShown(14, false);
        Assert.Equal(new[] { 1, 14 }, ParkedCars());

        // Car 14 must still be unlocked and parked after a restart.
        Restart();
        Assert.True(Car(14).IsUnlock());
        Tap("btnGarage");
        Assert.Equal(new[] { 1, 14 }, ParkedCars());
    }

    [Fact]
    public void ACarPrizeUnlocksItsOwnCarWhateverCarWasShown()
    {
        StartGame();
        Tap("btnGarage");
        Tap("btnNextCar");
        AssertShown(2, true);

        // The prize names car 3 while car 2 is on show. After 5.5 seconds, car 3 (not car 2) is
        // unlocked and on show.
        new PrizeUnlockCar(CurrencyType.BLUE_PRINT_3, 1, 1f, 7).Give();
        Engine.Run(5.5f);
        Assert.True(Car(3).IsUnlock());
        Assert.False(Car(2).IsUnlock());
        AssertShown(3, false);
    }

    [Fact]
    public void TheDailyRewardsFinalCarIsShownInTheGarage()
    {
        StartGame();
        // The final daily reward opens the garage on car 14, still locked, with the top bar
        // visible.
        Tap("btnDailyRewards");
        Tap("wdFinalReward");
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
        AssertShown(14, true);
        Assert.True(GUIWdTopBar.instance.gameObject.activeSelf);
    }

    // ---- job 6: upgrade ----

    [Fact]
    public void UpgradingPaysTheNextLevelsPriceAndIsKept()
    {
        StartGame();
        Tap("btnGarage");
        GUIPnCarProgress panel = Garage.pnCarProgress;
        // At level 1 of 4, the next level costs 500 hard currency and asks for no blueprints.
        // Paying with 600 leaves 100 and moves the car to level 2, whose next price reads 1000
        // plus 2 blueprints.
        Assert.Equal("1/4", panel.lbAmount.text);
        Assert.Equal("500", panel.lbPriceSC.text);
        Assert.False(panel.wdBluePrint.gameObject.activeSelf);

        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 600);
        Tap("wdButtonPay");
        Assert.Equal(2, Car(1).carProgress.level);
        Assert.Equal(100, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.Equal("2/4", panel.lbAmount.text);
        Assert.Equal("1000", panel.lbPriceSC.text);
        Assert.Equal("2", panel.lbPriceSCBluePrint.text);

        // The new level must survive a restart.
        Restart();
        Assert.Equal(2, Car(1).carProgress.level);
    }

    [Fact]
    public void UpgradingWithTooLittleCurrencyOpensThePopupAndChangesNothing()
    {
        StartGame();
        Tap("btnGarage");
        // 499 is one short of the 500 price, so the tap must open the hard-currency notice and
        // leave both the level and the balance unchanged.
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 499);
        Tap("wdButtonPay");
        Assert.Equal(1, Car(1).carProgress.level);
        Assert.Equal(499, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.NotNull(Object.FindObjectOfType<GUIWdNotifyHC>());
    }

    [Fact]
    public void LevelsPricesTrunkAndHighLevel()
    {
        StartGame();
        CarInfo car = Car(2);
        CarProgressController progress = car.carProgress;
        // Car 2 starts at level 1 of 4, so it shows 25 percent (1 of 4) and a trunk of 100.
        Assert.Equal(4, progress.GetHighLevel());
        Assert.Equal(2, progress.GetNextLevel().level);
        Assert.Equal(25f, car.GetUpgradePercentage());
        Assert.Equal(100, car.carTrunkChronometer.trunk.size);

        int levelUps = 0;
        // The event is static, so the handler counts only this car's level-ups and ignores other
        // cars.
        CarProgressController.OnCarProgressLevelUp += c => levelUps += c == car ? 1 : 0;
        // After four calls the level ends at the top, 4, and the event is asserted to have fired
        // four times.
        for (int i = 0; i < 4; i++)
        {
            progress.IncreaseLevel();
        }
        Assert.Equal(4, progress.level);
        Assert.True(progress.isHighLevel());
        // At the top level, GetNextLevel hands back the current progress object itself; its prices
        // are 3000 and 4. The trunk has grown from 100 to 400, and the percentage reads 100.
        Assert.Same(progress.progress, progress.GetNextLevel());
        Assert.Equal(4, levelUps);
        Assert.Equal(100f, car.GetUpgradePercentage());
        Assert.Equal(400, car.carTrunkChronometer.trunk.size);
        Assert.Equal(new[] { 3000, 4 }, progress.progress.prices.Select(x => x.amount));

        // The car is unlocked so the garage shows its progress panel: "4/4", the max-level mark,
        // and no pay button.
        car.Unlock();
        Tap("btnGarage");
        GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(2);
        Assert.Equal("4/4", Garage.pnCarProgress.lbAmount.text);
        Assert.True(Garage.pnCarProgress.wdMaxLevel.gameObject.activeSelf);
        Assert.False(Garage.pnCarProgress.wdButtonPay.gameObject.activeSelf);
    }

    // ---- job 7: workshop ----

    [Fact]
    public void AToneAppliedInTheWorkshopIsKeptAndShowsOnTheCarDriven()
    {
        StartGame();
        int applied = 0;
        // Counts the static apply event across the whole test.
        GUIControllerWorkshop.OnCarCustomizationApply += () => applied++;
        GUIControllerWorkshop workshop = OpenWorkshop(1);
        CarColorApplyConfiguration paint = workshop.carStatus.carColorApplyConfiguration;
        // The car starts with silver rims, compared by material reference.
        Assert.Same(Paint(CarPart.WheelCover, "Silver").material.materialHigh, paint.rimsRenderers[0].sharedMaterial);

        // The rims tab and then gold: the preview changes the rims at once and brings up the apply
        // button. Applying fires the event once and hides the button.
        Tap("lbRims");
        Tap("btnGold");
        Assert.Same(Paint(CarPart.WheelCover, "Gold").material.materialHigh, paint.rimsRenderers[0].sharedMaterial);
        Assert.True(workshop.wdApplyButton.gameObject.activeSelf);
        Tap("wdApplyButton");
        Assert.Equal(1, applied);
        Assert.False(workshop.wdApplyButton.gameObject.activeSelf);

        // After a restart, the saved rim colour is Gold, and the car driven into the game wears
        // the gold material.
        Restart();
        Assert.Equal("Gold", Car(1).carVisualsConfiguration.colorConfiguration.colorInfo.rimColor.name);
        Tap("btnGarage");
        Tap("wdDriveButton");
        Assert.True(Engine.RunUntil(() => SceneShown("2Game"), 10f));
        CarStatus driven = Singleton<ManagerCarLoader>.instance.selectedCarStatus;
        Assert.Equal(1, driven.carID);
        Assert.Same(Paint(CarPart.WheelCover, "Gold").material.materialHigh, driven.carColorApplyConfiguration.rimsRenderers[0].sharedMaterial);
    }

    [Fact]
    public void APreviewNotAppliedIsUndoneAndTheWornColourNeedsNoApply()
    {
        StartGame();
        GUIControllerWorkshop workshop = OpenWorkshop(1);
        Renderer body = workshop.carStatus.carColorApplyConfiguration.bodyRenderers[0];
        // Previewing red paints the body. Going back to white, the colour already worn, needs no
        // apply button.
        Tap("btnRed");
        Assert.Same(Paint(CarPart.Body, "Red").material.materialHigh, body.sharedMaterial);
        Tap("btnWhite");
        Assert.False(workshop.wdApplyButton.gameObject.activeSelf);

        // Blue is previewed but not applied; switching to the windows tab must put the worn white
        // back on the body.
        Tap("btnBlue");
        Tap("lbWindows");
        Assert.Same(Paint(CarPart.Body, "White").material.materialHigh, body.sharedMaterial);

        // A dark preview left behind by loading the main menu must not be saved: the worn colours
        // stay White, Silver and Clear.
        Tap("btnDark");
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, true);
        Assert.True(Engine.RunUntil(() => SceneShown("1MainMenu"), 10f));
        CarColorsInfo worn = Car(1).carVisualsConfiguration.colorConfiguration.colorInfo;
        Assert.Equal(new[] { "White", "Silver", "Clear" }, new[] { worn.bodyColor.name, worn.rimColor.name, worn.windowColor.name });
    }

    [Fact]
    public void TheWorkshopIsLeftByTheMissionsPanelsDriveButton()
    {
        StartGame();
        OpenWorkshop(1);
        // The drive button on the missions tab leaves the workshop. Once the car status exists, it
        // must stand at the workshop's spawn point.
        Tap("wdMissions");
        Tap("wdDriveButton");

        Assert.True(Engine.RunUntil(() => SceneShown("2Game") && Singleton<ManagerCarLoader>.instance.selectedCarStatus != null, 10f));
        Assert.Equal(Singleton<ManagerPOIInfo>.instance.poisWorkshop.spawnPoint, Singleton<ManagerCarLoader>.instance.selectedCarStatus.transform.position);
    }

    [Fact]
    public void TheTopBarOpensAndClosesTheGacha()
    {
        StartGame();
        // Opening the gacha from the top bar also shows the top bar's inactive-gacha mark; closing
        // the gacha hides both.
        Tap("wdGacha");
        Assert.True(GachaController.instance.gameObject.activeInHierarchy);
        Assert.True(GUIWdTopBar.instance.wdGachaInactive.gameObject.activeSelf);

        Tap("wdCloseButton");
        Assert.False(GachaController.instance.gameObject.activeInHierarchy);
        Assert.False(GUIWdTopBar.instance.wdGachaInactive.gameObject.activeSelf);
        Assert.DoesNotContain(Log, line => line.StartsWith("Exception"));
    }

    // ---- the tutorial hint and the trunk notifications ----

    [Fact]
    public void TheUpgradeHintShowsOnceWhenTheSelectedCarCanPay()
    {
        StartGame();
        // With no currency the check shows no hint. With 500, the price of car 1's next level, it
        // shows one.
        Singleton<ManagerTutorial>.instance.CheckUpgradeable();
        Assert.Null(Object.FindObjectOfType<GUIWdTutorialInfoMessage>());

        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 500);
        Singleton<ManagerTutorial>.instance.CheckUpgradeable();
        GUIWdTutorialInfoMessage message = Object.FindObjectOfType<GUIWdTutorialInfoMessage>();
        Assert.NotNull(message);
        message.Close();
        Engine.Frame();

        // After the hint is closed and the game restarts, the same check shows nothing, so having
        // shown it once was saved.
        Restart();
        Singleton<ManagerTutorial>.instance.CheckUpgradeable();
        Assert.Null(Object.FindObjectOfType<GUIWdTutorialInfoMessage>());
    }

    [Fact]
    public void TrunkNotificationsFollowTheUnlockedCarsTrunks()
    {
        StartGame();
        LocalNotificationsManager notifications = Singleton<LocalNotificationsManager>.instance;
        CarTrunkChronometer trunk = Car(1).carTrunkChronometer;
        // Picking 100 items into car 1's trunk raises the not-claimed notification; claiming for
        // 10 hard currency clears it.
        trunk.PickItem(100);
        Assert.True(notifications.notificacionCarTruckNotClaimed.mustShow);

        trunk.Claim(new Price(10, CurrencyType.HARD_CURRENCY));
        Assert.False(notifications.notificacionCarTruckNotClaimed.mustShow);
        // Announcing an available trunk sets that notification's timer to 3600 seconds.
        Singleton<ManagerCarInfo>.instance.AdvertCarTrunkAvailable();
        Assert.Equal(3600f, notifications.notificacionCarTruckAvailable.timeLeft);
    }
}
