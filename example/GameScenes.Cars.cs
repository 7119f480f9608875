using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The cars: the workshop's palettes, the cars themselves (made from the economy data by
    /// ManagerCarInfo), the tutorial steps; and the scenes of the main menu with its garage, the car
    /// store and the workshop. Car models are blank: a car is its components and named renderers.
    /// </summary>
    static partial void AddCars(GameObject managers)
    {
        ManagerWorkshop workshop = managers.AddComponent<ManagerWorkshop>();
        workshop.bodyRange.tone = new[]
        {
            CarsParts.Tone(managers, "workshop_tone_light", "White", Color.white, "Red", Color.red),
            CarsParts.Tone(managers, "workshop_tone_dark", "Blue", Color.blue, "Black", Color.black)
        };
        workshop.WheelCoverRange.tone = new[] { CarsParts.Tone(managers, "workshop_tone_metal", "Silver", Color.grey, "Gold", Color.yellow, "Black", Color.black) };
        workshop.WindScreenRange.tone = new[] { CarsParts.Tone(managers, "workshop_tone_glass", "Clear", Color.clear, "Smoked", Color.gray, "Dark", Color.black) };
        managers.AddComponent<ManagerCarInfo>();
        ManagerTutorial tutorial = managers.AddComponent<ManagerTutorial>();
        tutorial.trunkFullMessage = CarsParts.Message("wdTutorialTrunkFull");
        tutorial.upgradeableMessage = CarsParts.Message("wdTutorialUpgradeable");

        Engine.RegisterScene("1MainMenu", CarsParts.BuildMainMenu);
        Engine.RegisterScene("3CarStore", CarsParts.BuildCarStore);
        Engine.RegisterScene("4Workshop", CarsParts.BuildWorkshop);
    }

    /// <summary>What the scenes and prefabs of the cars held.</summary>
    public static class CarsParts
    {
        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static T Child<T>(GameObject parent, string name) where T : Component
        {
            return Child(parent, name).AddComponent<T>();
        }

        /// <summary>A palette tone whose colours are named ColorInfo children.</summary>
        public static ColorToneInfo Tone(GameObject managers, string nameTone, params object[] colors)
        {
            ColorToneInfo tone = Child<ColorToneInfo>(managers, nameTone);
            tone.nameTone = nameTone;
            for (int i = 0; i < colors.Length; i += 2)
            {
                ColorInfo colorInfo = Child<ColorInfo>(tone.gameObject, (string)colors[i]);
                colorInfo.material.materialHigh = new Material((Shader)null);
                colorInfo.material.materialHigh.color = (Color)colors[i + 1];
            }
            return tone;
        }

        public static GUIWdTutorialInfoMessage Message(string name)
        {
            return Engine.BuildPrefab(() => new GameObject(name).AddComponent<GUIWdTutorialInfoMessage>().gameObject).GetComponent<GUIWdTutorialInfoMessage>();
        }

        static GameObject UIRootObject(string name)
        {
            GameObject root = new GameObject(name);
            root.AddComponent<UIRoot>();
            root.AddComponent<UIRootController>();
            return root;
        }

        /// <summary>
        /// The main menu: on its UI root the menu and garage controllers, the menu with its offer
        /// widget and its garage and daily-rewards buttons, the garage view with its arrows and the
        /// selected car's icon, lock, drive button and upgrade panel (its pay button), the top bar, the
        /// settings and exit popups; and the garage's parking, one slot per car.
        /// </summary>
        public static void BuildMainMenu()
        {
            GameObject root = UIRootObject("UIRootMainMenu");
            GUIControllerMainMenu mainMenu = root.AddComponent<GUIControllerMainMenu>();
            GUIControllerGarage garage = root.AddComponent<GUIControllerGarage>();
            GameObject camera = Child(root, "Camera");
            camera.AddComponent<UICamera>();
            mainMenu.Menu = Child(camera, "Menu");
            Child(Child(mainMenu.Menu, "pnMainMenu_5"), "wdOffer");
            Button(Child(mainMenu.Menu, "btnGarage"), mainMenu, "GoToGarage");
            Button(Child(mainMenu.Menu, "btnDailyRewards"), mainMenu, "GoToDailyRewards");
            mainMenu.Garage = Child(camera, "Garage");
            mainMenu.Garage.SetActive(false);
            GUICarView carView = mainMenu.Garage.AddComponent<GUICarView>();
            Button(Child(mainMenu.Garage, "btnNextCar"), carView, "NextCar");
            Button(Child(mainMenu.Garage, "btnPreviousCar"), carView, "PreviousCar");
            garage.spCarIcon = Child<UISprite>(mainMenu.Garage, "spCarIcon").gameObject.AddComponent<GUISpCarIcon>();
            garage.wdLocked = Child<UIWidget>(mainMenu.Garage, "wdLocked");
            garage.wdDriveButton = Child<UIWidget>(mainMenu.Garage, "wdDriveButton");
            Button(garage.wdDriveButton.gameObject, mainMenu, "GoToGame");
            garage.pnCarProgress = CarProgressPanel(mainMenu.Garage);
            mainMenu.pnPlayerSettings = Child<UIPanel>(camera, "pnPlayerSettings");
            Settings.Widgets(mainMenu.pnPlayerSettings.gameObject);
            mainMenu.pnPopUpCloseApplication = Child<UIPanel>(camera, "pnPopUpCloseApplication");
            mainMenu.pnPopUpCloseApplication.gameObject.SetActive(false);
            PopUpExitApplication exit = mainMenu.pnPopUpCloseApplication.gameObject.AddComponent<PopUpExitApplication>();
            Button(Child(exit.gameObject, "btnYes"), exit, "CloseApplication");
            Button(Child(exit.gameObject, "btnNo"), exit, "ClosePopUp");
            mainMenu.PersistentElements = Child(root, "PersistentElements");
            TopBar(mainMenu.PersistentElements);
            Economy.MainMenu(mainMenu);

            GarageCarsManager parking = new GameObject("GarageCars").AddComponent<GarageCarsManager>();
            List<GarageCar> slots = new List<GarageCar>();
            FieldInfo prefab = typeof(GarageCar).GetField("_carInfoPrefab", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (CarInfo carInfo in Singleton<ManagerCarInfo>.instance.cars)
            {
                GarageCar slot = Child<GarageCar>(parking.gameObject, "GarageCar" + carInfo.ID);
                prefab.SetValue(slot, carInfo);
                slot.carButton = slot.gameObject.AddComponent<CarButton>();
                slot.carSelector = Child(slot.gameObject, "carSelector");
                slots.Add(slot);
            }
            parking.garageCars = slots.ToArray();
            mainMenu.garageCarsManager = parking;
            garage.garageCarsManager = parking;
        }

        static GUIPnCarProgress CarProgressPanel(GameObject parent)
        {
            GUIPnCarProgress panel = Child<GUIPnCarProgress>(parent, "pnCarProgress");
            GameObject go = panel.gameObject;
            panel.wdMaxLevel = Child<UIWidget>(go, "wdMaxLevel");
            panel.wdButtonPay = Child<UIWidget>(go, "wdButtonPay");
            Button(panel.wdButtonPay.gameObject, panel, "IncreaseCarLevel");
            panel.wdBluePrint = Child<UIWidget>(go, "wdBluePrint");
            panel.lbAmount = Child<UILabel>(go, "lbAmount");
            panel.lbPriceSC = Child<UILabel>(panel.wdButtonPay.gameObject, "lbPriceSC");
            panel.lbPriceSCBluePrint = Child<UILabel>(panel.wdBluePrint.gameObject, "lbPriceSCBluePrint");
            panel.fillBar = Child<UISprite>(go, "fillBar");
            return panel;
        }

        /// <summary>
        /// The top bar, as the main menu, the workshop, the car store and the game's pause hold it:
        /// its buttons, each with the widget shown while its panel is open, the back arrow, the
        /// badges, and the panels it opens, closed.
        /// </summary>
        public static GUIWdTopBar TopBar(GameObject parent)
        {
            GUIWdTopBar topBar = Child<GUIWdTopBar>(parent, "wdTopBar");
            GameObject go = topBar.gameObject;
            topBar.wdSettings = TopBarButton(topBar, "wdSettings", "ShowSettings", out topBar.wdSettingsInactive);
            topBar.wdSettings.gameObject.AddComponent<GUITopBarButtonColors>();
            TopBarButton(topBar, "wdMissions", "ShowMissions", out topBar.wdMissionsInactive);
            TopBarButton(topBar, "wdChallenges", "ShowChallenges", out topBar.wdChallengesInactive);
            TopBarButton(topBar, "wdCredit", "OpenCreditStore", out topBar.wdCreditInactive);
            TopBarButton(topBar, "wdGacha", "ShowGacha", out topBar.wdGachaInactive);
            topBar.wdBackButton = Child<UIWidget>(go, "wdBackButton");
            Button(topBar.wdBackButton.gameObject, topBar, "BackButtonClick");
            topBar.wdTempFade = Child<UIWidget>(go, "wdTempFade");
            topBar.wdGachaNotification = Child<UIWidget>(go, "wdGachaNotification");
            topBar.wdMissionsNotification = Child<UIWidget>(go, "wdMissionsNotification");
            topBar.wdChallengeNotification = Child<UIWidget>(go, "wdChallengeNotification");
            topBar.pnSettings = Child<UIPanel>(go, "pnSettings");
            topBar.pnSettings.gameObject.SetActive(false);
            topBar.pnChallengeMain = Challenges.ChallengePanel(go);
            Settings.Widgets(topBar.pnSettings.gameObject);
            Button(Child(go, "wdProgress"), Settings.PlayerProgress(parent), "OpenExplorationProgress");
            SavedProgressPrefabs.CloudState(parent);
            MissionsParts.Panel(topBar);
            return topBar;
        }

        static UIWidget TopBarButton(GUIWdTopBar topBar, string name, string method, out UIWidget inactive)
        {
            UIWidget button = Child<UIWidget>(topBar.gameObject, name);
            Button(button.gameObject, topBar, method);
            inactive = Child<UIWidget>(button.gameObject, name + "Inactive");
            return button;
        }

        /// <summary>A car as a showroom holds it: no physics, its paint on named renderers.</summary>
        public static CarStatus ShowroomCar(GameObject parent, int carID)
        {
            CarStatus car = Child<CarStatus>(parent, "Car" + carID);
            GameObject go = car.gameObject;
            car.carID = carID;
            car.upgradeManager = go.AddComponent<UpgradeManagerSimple>();
            car.carColorApplyConfiguration = Paint(go);
            return car;
        }

        /// <summary>A car's paint: its body, rims and windows as named renderers.</summary>
        public static CarColorApplyConfiguration Paint(GameObject car)
        {
            CarColorApplyConfiguration paint = car.AddComponent<CarColorApplyConfiguration>();
            paint.bodyRenderers = new Renderer[] { Child<MeshRenderer>(car, "Body") };
            paint.rimsRenderers = new Renderer[] { Child<MeshRenderer>(car, "Rims") };
            paint.windowsRenderers = new Renderer[] { Child<MeshRenderer>(car, "Windows") };
            return paint;
        }

        /// <summary>
        /// The workshop: the car being driven, on show, and the workshop screen with its part tabs, each
        /// showing its part's palette (a button per colour) and hiding the others, the apply button,
        /// and the top bar whose missions panel drives back to the city.
        /// </summary>
        public static void BuildWorkshop()
        {
            GameObject root = UIRootObject("UIRootWorkshop");
            GUIControllerWorkshop workshop = root.AddComponent<GUIControllerWorkshop>();
            workshop.wdApplyButton = Child<UIWidget>(root, "wdApplyButton");
            Button(workshop.wdApplyButton.gameObject, workshop, "Apply");
            workshop.lbParts = Child<GUILabelSelectedColorMultiple>(root, "lbParts");
            string[] parts = { "Body", "Rims", "Windows" };
            ManagerWorkshop manager = Singleton<ManagerWorkshop>.instance;
            WorkShopValues[] ranges = { manager.bodyRange, manager.WheelCoverRange, manager.WindScreenRange };
            GameObject[] palettes = new GameObject[parts.Length];
            workshop.lbParts.lbOptions = new UILabel[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                palettes[i] = Child(root, "pn" + parts[i] + "Colors");
                palettes[i].SetActive(i == 0);
                foreach (ColorToneInfo tone in ranges[i].tone)
                {
                    foreach (ColorInfo colorInfo in tone.GetComponentsInChildren<ColorInfo>(true))
                    {
                        Button(Child(palettes[i], "btn" + colorInfo.name), workshop, "SelectColor").onClick[0].parameters = new[] { new EventDelegate.Parameter(colorInfo, null) };
                    }
                }
                workshop.lbParts.lbOptions[i] = Child<UILabel>(workshop.lbParts.gameObject, "lb" + parts[i]);
                Button(workshop.lbParts.lbOptions[i].gameObject, workshop, "Show" + parts[i]);
            }
            for (int i = 0; i < parts.Length; i++)
            {
                for (int j = 0; j < parts.Length; j++)
                {
                    UIButtonActivate show = workshop.lbParts.lbOptions[i].gameObject.AddComponent<UIButtonActivate>();
                    show.target = palettes[j];
                    show.state = i == j;
                }
            }
            workshop.carStatus = ShowroomCar(new GameObject("Showroom"), Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID);
            GameObject camera = Child(root, "Camera");
            camera.AddComponent<UICamera>();
            TopBar(camera);
        }

        /// <summary>
        /// The car store: its UI root with the top bar whose missions panel drives back to the city,
        /// and each car on show with its camera point.
        /// </summary>
        public static void BuildCarStore()
        {
            GameObject store = UIRootObject("UIRootCarStore");
            GameObject camera = Child(store, "Camera");
            camera.AddComponent<UICamera>();
            TopBar(camera);
            foreach (CarInfo carInfo in Singleton<ManagerCarInfo>.instance.cars)
            {
                StoreCar storeCar = Child<StoreCar>(store, "StoreCar" + carInfo.ID);
                storeCar.carInfo = carInfo;
                storeCar.cameraTransform = Child(storeCar.gameObject, "cameraTransform").transform;
            }
        }
    }
}
