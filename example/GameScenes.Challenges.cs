/*
 * Builds the challenge part of the game in code. AddChallenges puts the challenge managers and
 * popup prefabs on the managers object, adds a map POI and a scene builder for each row of
 * Entries, and registers the entry-point scene, which it appends to the game scene's additive
 * scenes each time "2Game" loads. Entries is the one table that the map POIs, the entry triggers
 * and the challenge scenes all read, so an id or position changed there moves all three together.
 * Every challenge scene shares one GUI prefab, built once by ChallengeGUI before any builder is
 * registered. Buttons are hooked to their target methods by name as strings, so renaming such a
 * method breaks the hook without a compile error.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class GameScenes
{
    /// <summary>
    /// The one name under which the entry-point builder is registered and which is appended to the
    /// game scene's additive list; both uses read this constant, so they cannot drift apart.
    /// </summary>
    public const string ChallengesScene = "2GameChallenges";

    /// <summary>
    /// The challenges: their managers (definitions, rotation, tickets, thimblerig, popups) and the
    /// map points of their entries; the scene of entry points loaded on top of the game scene
    /// ("2GameChallenges", added to the game scene's additive scenes); and one scene per challenge
    /// (its checkpoints, speed traps or targets, its chronometer, and the challenge GUI prefab).
    /// </summary>
    static partial void AddChallenges(GameObject managers)
    {
        managers.AddComponent<ManagerChallenge>();
        managers.AddComponent<ManagerChallengeChronometer>();
        managers.AddComponent<ManagerTickets>();
        managers.AddComponent<ManagerThimblerig>();
        // The popup prefabs are made by lambdas passed to Engine.BuildPrefab; pnTicketTimer is a
        // bare named GameObject with no components.
        ManagerPopUps popUps = managers.AddComponent<ManagerPopUps>();
        popUps.pnTicketTimer = Engine.BuildPrefab(() => new GameObject("pnTicketTimer"));
        // The car-deny popup holds a car icon sprite, a garage button calling GoToGarage and a
        // close button calling ClosePopUp, both on its GUIWdCarDeny.
        popUps.pnCarDeny = Engine.BuildPrefab(() =>
        {
            GameObject go = new GameObject("pnCarDeny");
            GUIWdCarDeny deny = go.AddComponent<GUIWdCarDeny>();
            deny.spCarIcon = Challenges.Child<UISprite>(go, "spCarIcon");
            deny.wdButtonGarage = Challenges.Child<UIWidget>(go, "wdButtonGarage");
            Button(deny.wdButtonGarage.gameObject, deny, "GoToGarage");
            Button(Challenges.Child(go, "btnClose"), deny, "ClosePopUp");
            return go;
        });

        // Expects ManagerPOIInfo to be on the managers object already, so it must be added before
        // AddChallenges runs; the challenge POIs go into its existing map.
        POIsMap poisMap = managers.GetComponent<ManagerPOIInfo>().poisMap;
        // Built once and captured by every challenge builder below, so all challenge scenes refer
        // to the same GUI prefab.
        GameObject gui = Challenges.ChallengeGUI();
        foreach (Challenges.Entry entry in Challenges.Entries)
        {
            // The POI id is the prefix plus the entry id (entry 3 gives "POI_CHALLENGE_3"); its
            // spawn point is the entry position itself, and its cluster is the entry id, the same
            // value BuildEntryPoints writes into EntryPointBehaviour.cluster.
            poisMap.poisChallengeInfo.Add(new POIChallengeInfo { id = "POI_CHALLENGE_" + entry.id, position = entry.position, spawnPoint = entry.position, rotation = Quaternion.identity, cluster = entry.id, challengeType = entry.type, challengeID = entry.id });
            // A local copy per iteration keeps each closure bound to its own entry rather than to
            // the loop variable.
            Challenges.Entry e = entry;
            // Each entry's scene name gets a builder that makes that one challenge with the shared
            // GUI, so scene names in Entries must be distinct.
            Engine.RegisterScene(entry.scene, () => Challenges.BuildChallenge(e, gui));
        }
        // The entry points are a separate scene, so the world can show them without loading any
        // challenge.
        Engine.RegisterScene(ChallengesScene, Challenges.BuildEntryPoints);
        // The handler stays subscribed for the whole run and acts on every load of the game scene.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            // Depends on Scene2GameLogic.instance being set by the time sceneLoaded fires for
            // "2Game".
            if (scene.name == "2Game")
            {
                Scene2GameLogic logic = Scene2GameLogic.instance;
                // Arrays are fixed in size, so the existing additive scenes are copied into a
                // list, the challenges scene is placed last and the array is replaced.
                List<string> scenes = new List<string>(logic.AditiveScenes) { ChallengesScene };
                logic.AditiveScenes = scenes.ToArray();
            }
        };
    }

    /// <summary>What the challenge scenes and prefabs held.</summary>
    public static class Challenges
    {
        /// <summary>A challenge of the economy data with the place of its entry point (its map cluster is its id).</summary>
        public class Entry
        {
            /// <summary>
            /// Used as the challenge id, the map cluster and the numeric suffix of the POI id, the
            /// entry object name and the challenge root name.
            /// </summary>
            public int id;
            /// <summary>
            /// Selects the branch of BuildChallenge; any type other than Sprint, Radar or Search is
            /// built as a gymkhana.
            /// </summary>
            public ChallengeType type;
            /// <summary>
            /// Name under which this challenge's scene builder is registered.
            /// </summary>
            public string scene;
            /// <summary>
            /// World point shared by the POI, the entry trigger and the challenge root, from which
            /// checkpoints and targets are offset.
            /// </summary>
            public Vector3 position;
        }

        /// <summary>
        /// Six challenges with ids 1 to 6: Sprint and Radar twice each, Search and Gymkhana once;
        /// all lie on the ground plane (y 0), four at plus or minus 60 on X and Z and two at plus
        /// or minus 200 on X.
        /// </summary>
        public static readonly Entry[] Entries =
        {
            new Entry { id = 1, type = ChallengeType.Sprint, scene = "ChallengeSprint1", position = new Vector3(60f, 0f, 60f) },
            new Entry { id = 2, type = ChallengeType.Radar, scene = "ChallengeRadar1", position = new Vector3(-60f, 0f, 60f) },
            new Entry { id = 3, type = ChallengeType.Search, scene = "ChallengeSearch1", position = new Vector3(60f, 0f, -60f) },
            new Entry { id = 4, type = ChallengeType.Gymkhana, scene = "ChallengeGymkhana1", position = new Vector3(-60f, 0f, -60f) },
            new Entry { id = 5, type = ChallengeType.Sprint, scene = "ChallengeSprint2", position = new Vector3(200f, 0f, 60f) },
            new Entry { id = 6, type = ChallengeType.Radar, scene = "ChallengeRadar2", position = new Vector3(-200f, 0f, 60f) },
        };

        /// <summary>Checkpoints, speed traps and targets of each challenge.</summary>
        public const int CheckpointCount = 3;

        /// <summary>Points of a search target; a trap takes as many away.</summary>
        public const float TargetScore = 20f;

        /// <summary>
        /// Delegates to CarsParts, so challenge objects are parented the same way, keeping local
        /// coordinates (a new child sits at its parent's origin).
        /// </summary>
        public static T Child<T>(GameObject parent, string name) where T : Component => CarsParts.Child<T>(parent, name);

        public static GameObject Child(GameObject parent, string name) => CarsParts.Child(parent, name);

        /// <summary>
        /// Puts a free-drive-only object of the game scene on the list of what a challenge turns off.
        /// The scene holds it off: the game turns it on when it is not heading into a challenge.
        /// </summary>
        public static void OffDuringChallenges(GameObject go)
        {
            // Turned off first so the object stays inactive until the game decides it is in free
            // drive.
            go.SetActive(false);
            Scene2GameLogic logic = Scene2GameLogic.instance;
            // Appended by copying the current array into a list, so objects already listed stay in
            // place.
            logic.AditiveScenesIfNotChallengeMode = new List<GameObject>(logic.AditiveScenesIfNotChallengeMode) { go }.ToArray();
        }

        /// <summary>
        /// The GameObject is deactivated before the component is added, so Unity holds back the
        /// component's Awake and OnEnable until something activates it.
        /// </summary>
        static T Hidden<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Child(parent, name);
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Sets the world position, not the local one, so the trigger lands on the given point
        /// whatever its parent's position.
        /// </summary>
        static BoxCollider Trigger(GameObject parent, Vector3 position)
        {
            BoxCollider box = Child<BoxCollider>(parent, "Trigger");
            box.transform.position = position;
            box.isTrigger = true;
            // A gate 12 units wide, 4 high and 2 deep in its local axes.
            box.size = new Vector3(12f, 4f, 2f);
            return box;
        }

        /// <summary>
        /// One challenge: the challenge on its start point, its chronometer, and its checkpoints
        /// (sprint), speed traps (radar) or targets and traps (search) ahead of it.
        /// </summary>
        public static void BuildChallenge(Entry entry, GameObject gui)
        {
            // Children made by Child start at the root's origin, so StartPoint and Chronometer end
            // up at the entry position.
            GameObject root = new GameObject("Challenge" + entry.id);
            root.transform.position = entry.position;
            Challenge challenge;
            // Every branch assigns challenge, so the shared fields after the switch can be set for
            // any type.
            switch (entry.type)
            {
                case ChallengeType.Sprint:
                    SprintChallenge sprint = root.AddComponent<SprintChallenge>();
                    sprint.sprintChallengeGUI = gui;
                    sprint.stuntReader = root.AddComponent<StuntReaderSprint>();
                    // Checkpoints are numbered 1 to CheckpointCount, which is 1 to 3.
                    for (int i = 1; i <= CheckpointCount; i++)
                    {
                        WayPointSprintChallenge point = Child<WayPointSprintChallenge>(root, "WayPoint" + i);
                        // GetComponent runs on the fresh object, so info is non-null only when
                        // adding WayPointSprintChallenge also brought a WayPointSprintInfo.
                        point.info = point.GetComponent<WayPointSprintInfo>();
                        point.info.wayPointOrder = i;
                        // Only the last checkpoint (i equal to 3) is flagged as final.
                        point.info.finalWaypoint = i == CheckpointCount;
                        point.visuals = Child(point.gameObject, "Visuals");
                        // Checkpoints sit 100 units apart along world +Z from the entry: for entry
                        // 1 at (60, 0, 60) they fall at z 160, 260 and 360.
                        Trigger(point.gameObject, entry.position + Vector3.forward * 100f * i).gameObject.AddComponent<WayPointSprintCollider>();
                        // Added in the same 1-to-3 order as wayPointOrder.
                        sprint.wayPoints.Add(point);
                    }
                    challenge = sprint;
                    break;
                case ChallengeType.Radar:
                    RadarChallenge radar = root.AddComponent<RadarChallenge>();
                    radar.radarChallengeGUI = gui;
                    radar.stuntReader = root.AddComponent<StuntReaderRadar>();
                    for (int i = 1; i <= CheckpointCount; i++)
                    {
                        RadarPointRadarChallenge point = Child<RadarPointRadarChallenge>(root, "RadarPoint" + i);
                        // As with the sprint, info is found only if adding the radar point also
                        // added its info component.
                        point.info = point.GetComponent<RadarPointRadarInfo>();
                        point.info.radarPointOrder = i;
                        point.info.finalRadar = i == CheckpointCount;
                        point.visuals = Child(point.gameObject, "Visuals");
                        // Speed traps are 150 apart along +Z: for entry 2 at (-60, 0, 60) they
                        // fall at z 210, 360 and 510.
                        Trigger(point.gameObject, entry.position + Vector3.forward * 150f * i).gameObject.AddComponent<RadarPointRadarCollider>();
                        radar.radarPoints.Add(point);
                    }
                    challenge = radar;
                    break;
                case ChallengeType.Search:
                    SearchChallenge search = root.AddComponent<SearchChallenge>();
                    search.searchChallengeGUI = gui;
                    search.stuntReader = root.AddComponent<StuntReaderSearch>();
                    for (int i = 1; i <= CheckpointCount; i++)
                    {
                        // Targets sit 10 units to the right and every 30 units ahead: for entry 3
                        // at (60, 0, -60) they fall at (70, 0, -30), (70, 0, 0) and (70, 0, 30),
                        // each worth 20.
                        Target(root, "Target" + i, entry.position + new Vector3(10f, 0f, 30f * i), TargetScore);
                    }
                    // The trap mirrors the first target across the entry, at (50, 0, -30) for
                    // entry 3, and takes away 20.
                    Target(root, "Trap", entry.position + new Vector3(-10f, 0f, 30f), -TargetScore);
                    challenge = search;
                    break;
                // The gymkhana gets no checkpoints or targets, only the GUI and its stunt reader.
                default:
                    GymkhanaChallenge gymkhana = root.AddComponent<GymkhanaChallenge>();
                    gymkhana.gymkhanaChallengeGUI = gui;
                    gymkhana.stuntReader = root.AddComponent<StuntReaderGymkhana>();
                    challenge = gymkhana;
                    break;
            }
            // The start point is at the root's origin, which is the entry position.
            challenge.startPoint = Child(root, "StartPoint").transform;
            challenge.chronometer = Child<CountDownTimer>(root, "Chronometer");
        }

        /// <summary>A prop that scores when the car breaks it: a target, or a trap when the score is negative.</summary>
        static void Target(GameObject parent, string name, Vector3 position, float score)
        {
            // No size is set, so the box keeps the default size Unity gives a new BoxCollider on
            // an object without a mesh.
            BoxCollider box = Child<BoxCollider>(parent, name);
            box.transform.position = position;
            box.isTrigger = true;
            // The score's sign picks target or trap: positive points add, negative points
            // subtract.
            box.gameObject.AddComponent<ScoreBreakableProp>().score = score;
        }

        /// <summary>
        /// The entry points of the world, each with its trigger and its map icon, the controller that
        /// loads a challenge, and the start popup under the game's UI with its play, cancel and
        /// leaderboard buttons.
        /// </summary>
        public static void BuildEntryPoints()
        {
            // The root stays inactive while it is wired up, so its components wake only when it is
            // switched on at the end.
            GameObject root = new GameObject("ChallengeEntryPoints");
            root.SetActive(false);
            ChallengeEntryPointController controller = root.AddComponent<ChallengeEntryPointController>();
            // One icon prefab is shared by every entry point.
            GameObject icon = Engine.BuildPrefab(() =>
            {
                GameObject go = new GameObject("EntryPoint2DElement");
                GUIChallangeEntryPoint2DElement element = go.AddComponent<GUIChallangeEntryPoint2DElement>();
                element.icChallenge = Child<UILabel>(go, "icChallenge");
                element.wdCompleted = Child<UIWidget>(go, "wdCompleted");
                go.AddComponent<Reposition2DElementOnWorldPosition>();
                return go;
            });
            // One slot per row of Entries, filled in the same order.
            controller.entryPoints = new EntryPointBehaviour[Entries.Length];
            for (int i = 0; i < Entries.Length; i++)
            {
                EntryPointBehaviour entry = Child<EntryPointBehaviour>(root, "EntryPoint" + Entries[i].id);
                entry.transform.position = Entries[i].position;
                // Matches the cluster given to the POI of the same entry in AddChallenges.
                entry.cluster = Entries[i].id;
                entry.EntryPoint2DElementGameObject = icon;
                // The trigger is placed at the entry's world position, the same point as its POI.
                BoxCollider trigger = Trigger(entry.gameObject, Entries[i].position);
                // The trigger's logic is given a reference back to its entry.
                trigger.gameObject.AddComponent<EntryPointCollidersLogic>().entry = entry;
                // The visuals and the trigger form the entry's children.
                entry.children = new[] { Child(entry.gameObject, "Visuals"), trigger.gameObject };
                controller.entryPoints[i] = entry;
            }

            // The popup is parented under the game scene's UI root, so the game scene's logic and
            // its uiRoot2Game must exist when this scene is built.
            GameObject popup = Child(Scene2GameLogic.instance.uiRoot2Game.gameObject, "wdChallengeEntry");
            // Kept inactive while its components are added and switched on at the end.
            popup.SetActive(false);
            EntryPointGUILogic logic = popup.AddComponent<EntryPointGUILogic>();
            logic.lbMaxScore = Child<UILabel>(popup, "lbMaxScore");
            GUIWdChallengeEntryInfo info = popup.AddComponent<GUIWdChallengeEntryInfo>();
            logic.GUIChallengeEntry = info;
            // Hidden, so the info panel stays off even after the popup is switched on.
            info.wdChallengeEntryInfo = Hidden<UIWidget>(popup, "wdChallengeEntryInfo");
            GameObject panel = info.wdChallengeEntryInfo.gameObject;
            // Starts from alpha 0 and is disabled so it does not play on creation; when it
            // finishes it calls StartChallengePanelInactive on the info.
            TweenAlpha fade = panel.AddComponent<TweenAlpha>();
            fade.from = 0f;
            fade.enabled = false;
            fade.onFinished.Add(new EventDelegate(info, "StartChallengePanelInactive"));
            info.lbChallengeName = Child<UILabel>(panel, "lbChallengeName");
            info.lbTicketsAmount = Child<UILabel>(panel, "lbTicketsAmount");
            info.icTickets = Child<UILabel>(panel, "icTickets");
            info.lbBestScore = Child<UILabel>(panel, "lbBestScore");
            info.lbMaxScoreTitle = Child<UILabel>(panel, "lbMaxScoreTitle");
            info.guiWdInfoReward = Rewards(panel);
            Button(Child(panel, "wdPlayButton"), info, "PlayChallengeButton");
            Button(Child(panel, "wdCancelButton"), info, "CloseChallengeButton");
            Button(Child(panel, "wdLeaderboardButton"), info, "ShowCurrentLeaderBoards");
            // The popup is switched on before the root, once both are fully wired.
            popup.SetActive(true);
            root.SetActive(true);
        }

        /// <summary>
        /// Always three reward widgets, wdReward1 to wdReward3, each with card, car and gold
        /// sprites and an amount label; used by the entry popup and the challenge panel.
        /// </summary>
        static GUIWdInfoReward[] Rewards(GameObject parent)
        {
            GUIWdInfoReward[] rewards = new GUIWdInfoReward[3];
            for (int i = 0; i < rewards.Length; i++)
            {
                GUIWdInfoReward reward = Child<GUIWdInfoReward>(parent, "wdReward" + (i + 1));
                reward.spCard = Child<UISprite>(reward.gameObject, "spCard");
                reward.spCar = Child<UISprite>(reward.gameObject, "spCar");
                reward.spGold = Child<UISprite>(reward.gameObject, "spGold");
                reward.lbAmount = Child<UILabel>(reward.gameObject, "lbAmount");
                rewards[i] = reward;
            }
            return rewards;
        }

        /// <summary>
        /// The challenge panel of the menus (GUIWdTopBar.pnChallengeMain): tickets with their timer,
        /// the rotation's timer, one row per challenge of the rotation (a tap selects it) and the selected
        /// one's details with its start button. It starts hidden.
        /// </summary>
        public static GUIPnChallengeMain ChallengePanel(GameObject parent)
        {
            // Made hidden, so the panel starts closed until the top bar opens it.
            GUIPnChallengeMain main = Hidden<GUIPnChallengeMain>(parent, "pnChallengeMain");
            GameObject go = main.gameObject;
            main.wdAllTickets = Child<UIWidget>(go, "wdAllTickets");
            main.lbTicketsCrono = Child<UILabel>(go, "lbTicketsCrono");
            main.lbTicketsAmount = Child<UILabel>(go, "lbTicketsAmount");
            main.lbTicketsPrice = Child<UILabel>(go, "lbTicketsPrice");
            main.wdTicketsCrono = Child<UIWidget>(go, "wdTicketsCrono");
            main.wdBuyTicketsButton = Child<UIWidget>(go, "wdBuyTicketsButton");
            main.lbFreeTicketsTitle = Child<UILabel>(go, "lbFreeTicketsTitle");
            main.lbChallengeResetCrono = Child<UILabel>(go, "lbChallengeResetCrono");
            GameObject body = Child(go, "wdBody");
            GUIWdChallengePanelInfo info = Child<GUIWdChallengePanelInfo>(body, "wdChallengeInfo");
            Child(Child(info.gameObject, "wdBestScore"), "spIconAndroid");
            info.icChallenge = Child<UILabel>(info.gameObject, "icChallenge");
            info.lbChallengeName = Child<UILabel>(info.gameObject, "lbChallengeName");
            info.lbScore = Child<UILabel>(info.gameObject, "lbScore");
            info.wdStartOn = Child<UIWidget>(info.gameObject, "wdStartOn");
            Button(info.wdStartOn.gameObject, info, "Play");
            info.wdStartOff = Child<UIWidget>(info.gameObject, "wdStartOff");
            info.guiWdInfoReward = Rewards(info.gameObject);
            main.guiWdChallengePanelInfo = info;
            // Always five rows, wdChallenge1 to wdChallenge5; each row keeps a reference to the
            // panel and calls ChallengeSelected when tapped.
            main.challengesArray = new GUIWdChallengeMain[5];
            for (int i = 0; i < main.challengesArray.Length; i++)
            {
                GUIWdChallengeMain row = Child<GUIWdChallengeMain>(body, "wdChallenge" + (i + 1));
                row.guiPnChallengeMain = main;
                Button(row.gameObject, row, "ChallengeSelected");
                row.lbChallengeName = Child<UILabel>(row.gameObject, "lbChallengeName");
                row.icChallenge = Child<UILabel>(row.gameObject, "icChallenge");
                row.spBackground = Child<UISprite>(row.gameObject, "spBackground");
                // Each row shows three prizes.
                row.prize1 = PanelItem(row.gameObject, "prize1");
                row.prize2 = PanelItem(row.gameObject, "prize2");
                row.prize3 = PanelItem(row.gameObject, "prize3");
                main.challengesArray[i] = row;
            }
            return main;
        }

        /// <summary>
        /// A prize is a frame sprite with an icon label.
        /// </summary>
        static GUIWdChallengePanelItem PanelItem(GameObject parent, string name)
        {
            GUIWdChallengePanelItem item = Child<GUIWdChallengePanelItem>(parent, name);
            item.prizeFrame = Child<UISprite>(item.gameObject, "prizeFrame");
            item.prizeIcon = Child<UILabel>(item.gameObject, "prizeIcon");
            return item;
        }

        /// <summary>
        /// The challenge GUI prefab, one for every kind: welcome (start, garage, leaderboard), countdown,
        /// pause (continue, retry, exit), win and lose (retry, exit) panels, and the HUD of each kind.
        /// </summary>
        public static GameObject ChallengeGUI()
        {
            // The four row prefabs are built before the GUI prefab so its lambda can capture them;
            // the radar and sprint rows are shared by both finish panels.
            GameObject partialTime = Engine.BuildPrefab(() =>
            {
                Gui_SprintPartialTimeEntry row = new GameObject("PartialTime").AddComponent<Gui_SprintPartialTimeEntry>();
                row.timeLabel = Child<UILabel>(row.gameObject, "lbTime");
                return row.gameObject;
            });
            GameObject searchScore = Engine.BuildPrefab(() =>
            {
                GUIWdSearchPartialScore score = new GameObject("wdScore").AddComponent<GUIWdSearchPartialScore>();
                // The UIWidget is added so the search panel can take its score prefab through
                // GetComponent<UIWidget>.
                score.gameObject.AddComponent<UIWidget>();
                score.lbPoints = Child<UILabel>(score.gameObject, "lbPoints");
                return score.gameObject;
            });
            GameObject radarRow = Engine.BuildPrefab(() =>
            {
                GUIWdRadarPartialScores row = new GameObject("RadarRow").AddComponent<GUIWdRadarPartialScores>();
                row.radarPointLabel = Child<UILabel>(row.gameObject, "lbRadarPoint");
                row.speedLabel = Child<UILabel>(row.gameObject, "lbSpeed");
                return row.gameObject;
            });
            GameObject sprintRow = Engine.BuildPrefab(() =>
            {
                GUIWdSprintTrack row = new GameObject("SprintRow").AddComponent<GUIWdSprintTrack>();
                row.lbCheckpoint = Child<UILabel>(row.gameObject, "lbCheckpoint");
                row.lbTime = Child<UILabel>(row.gameObject, "lbTime");
                return row.gameObject;
            });
            // The GUI prefab itself; the countdown, pause, win and lose panels are made hidden.
            return Engine.BuildPrefab(() =>
            {
                GameObject root = new GameObject("ChallengeGUI");
                GUI_ChallengeController c = root.AddComponent<GUI_ChallengeController>();
                // Made with Child rather than Hidden, so the start panel and the HUD containers
                // are active in the prefab.
                c.pnStartChallenge = Child<UIPanel>(root, "pnStartChallenge");
                c.pnStartChallenge.gameObject.AddComponent<GUIPnStartChallenge>();
                Button(Child(c.pnStartChallenge.gameObject, "wdStartButton"), c, "StartCountDown");
                Button(Child(c.pnStartChallenge.gameObject, "wdGarageButton"), c, "GoToGarage");
                Button(Child(c.pnStartChallenge.gameObject, "wdLeaderboardButton"), c, "GoToLeaderboard");
                c.pnCountDown = Hidden<UIPanel>(root, "pnCountDown");
                Gui_ChallengeCountDown countDown = c.pnCountDown.gameObject.AddComponent<Gui_ChallengeCountDown>();
                countDown.countDownLabel = Child<UILabel>(c.pnCountDown.gameObject, "lbCountDown");
                // The countdown keeps a reference to the controller.
                countDown.challenge = c;
                c.pnChallengePause = Hidden<UIPanel>(root, "pnChallengePause");
                GUIPnChallengePausePanel pause = c.pnChallengePause.gameObject.AddComponent<GUIPnChallengePausePanel>();
                pause.guiChallenge = c;
                // Both of the pause panel's fields point at the same controller.
                pause.gUI_ChallengeController = c;
                pause.wdRetryOn = Child<UIWidget>(pause.gameObject, "wdRetryOn");
                Button(pause.wdRetryOn.gameObject, pause, "RetryButtonBeforeFinish");
                Button(Child(pause.gameObject, "wdContinueButton"), pause, "ContinueButton");
                Button(Child(pause.gameObject, "wdExitButton"), pause, "ExitButton");
                pause.wdRetryOff = Child<UIWidget>(pause.gameObject, "wdRetryOff");
                // Win and lose share one builder and differ only in name and the isPnWin flag.
                c.pnChallengeWin = FinishPanel(root, "pnChallengeWin_0", c, true, radarRow, sprintRow);
                c.pnChallengeLose = FinishPanel(root, "pnChallengeLose_0", c, false, radarRow, sprintRow);

                c.guiChallengeSprint = Child<GUI_ChallengeSprint>(root, "guiChallengeSprint");
                c.guiChallengeSprint.guiChallengeController = c;
                c.guiChallengeSprint.pnSprint = Child<UIPanel>(c.guiChallengeSprint.gameObject, "pnSprint");
                GameObject pnSprint = c.guiChallengeSprint.pnSprint.gameObject;
                c.guiChallengeSprint.lbChrono = Child<UILabel>(pnSprint, "lbChrono");
                c.guiChallengeSprint.lbTotalTime = Child<UILabel>(pnSprint, "lbTotalTime");
                c.guiChallengeSprint.wdPartialTimes = Child<UIGrid>(pnSprint, "wdPartialTimes");
                // The HUD takes the entry component from the partial-time prefab, not a fresh
                // instance.
                c.guiChallengeSprint.partialTimeEntry = partialTime.GetComponent<Gui_SprintPartialTimeEntry>();

                c.guiChallengeRadar = Child<GUI_ChallengeRadar>(root, "guiChallengeRadar");
                c.guiChallengeRadar.guiChallengeController = c;
                c.guiChallengeRadar.pnRadar = Child<UIPanel>(c.guiChallengeRadar.gameObject, "pnRadar");
                c.guiChallengeRadar.lbChrono = Child<UILabel>(c.guiChallengeRadar.pnRadar.gameObject, "lbChrono");
                c.guiChallengeRadar.lbLastSpeed = Child<UILabel>(c.guiChallengeRadar.pnRadar.gameObject, "lbLastSpeed");

                c.guiChallengeSearch = Child<GUI_ChallengeSearch>(root, "guiChallengeSearch");
                c.guiChallengeSearch.guiChallengeController = c;
                c.guiChallengeSearch.pnSearch = Child<UIPanel>(c.guiChallengeSearch.gameObject, "pnSearch");
                GUIPnSearch pnSearch = c.guiChallengeSearch.pnSearch.gameObject.AddComponent<GUIPnSearch>();
                pnSearch.lbChrono = Child<UILabel>(pnSearch.gameObject, "lbChrono");
                pnSearch.lbTotalScore = Child<UILabel>(pnSearch.gameObject, "lbTotalScore");
                pnSearch.lbMinScore = Child<UILabel>(pnSearch.gameObject, "lbMinScore");
                pnSearch.wdScorePrefab = searchScore.GetComponent<UIWidget>();
                // The search HUD's pause panel starts hidden.
                pnSearch.pnPausePanel = Hidden<UIPanel>(pnSearch.gameObject, "pnPausePanel");
                c.guiChallengeSearch.gUIPnSearch = pnSearch;

                c.guiChallengeGymkana = Child<GUI_ChallengeGymkana>(root, "guiChallengeGymkana");
                GUI_ChallengeGymkana gymkhana = c.guiChallengeGymkana;
                gymkhana.guiChallengeController = c;
                gymkhana.pnGymkana = Child<UIPanel>(gymkhana.gameObject, "pnGymkana");
                GameObject pnGymkana = gymkhana.pnGymkana.gameObject;
                // The gymkhana panel component sits on the same object as its UIPanel.
                gymkhana.gUIPnGhymkhana = pnGymkana.AddComponent<GUIPnGhymkhana>();
                gymkhana.lbChrono = Child<UILabel>(pnGymkana, "lbChrono");
                gymkhana.lbTotalPoints = Child<UILabel>(pnGymkana, "lbTotalPoints");
                gymkhana.lbPartialPoints = Child<UILabel>(pnGymkana, "lbPartialPoints");
                gymkhana.lbMultiplier = Child<UILabel>(pnGymkana, "lbMultiplier");
                gymkhana.lbDrift = Child<UILabel>(pnGymkana, "lbDrift");
                gymkhana.lbJump = Child<UILabel>(pnGymkana, "lbJump");
                return root;
            });
        }

        /// <summary>
        /// Builds a finish panel, hidden, holding the result widgets of every challenge type; the
        /// radar and sprint grids are active while the search and gymkhana groups start hidden.
        /// </summary>
        static UIPanel FinishPanel(GameObject root, string name, GUI_ChallengeController c, bool win, GameObject radarRow, GameObject sprintRow)
        {
            UIPanel panel = Hidden<UIPanel>(root, name);
            GameObject go = panel.gameObject;
            GUIPnChallengeFinish finish = go.AddComponent<GUIPnChallengeFinish>();
            finish.guiChallenge = c;
            finish.guiChallengeController = c;
            finish.isPnWin = win;
            finish.lbScore = Child<UILabel>(go, "lbScore");
            finish.wdRetryOn = Child<UIWidget>(go, "wdRetryOn");
            Button(finish.wdRetryOn.gameObject, finish, "Retry");
            Button(Child(go, "wdExitButton"), finish, "ExitChallenge");
            finish.wdRetryOff = Child<UIWidget>(go, "wdRetryOff");
            finish.lbMaxScore = Child<UILabel>(go, "lbMaxScore");
            finish.lbTargetScore = Child<UILabel>(go, "lbTargetScore");
            finish.icChallenge = Child<UILabel>(go, "icChallenge");
            finish.lbMaxScoreTitle = Child<UILabel>(go, "lbMaxScoreTitle");
            finish.lbChallengeName = Child<UILabel>(go, "lbChallengeName");
            finish.wdScoreGridRadar = Child<UIGrid>(go, "wdScoreGridRadar");
            // The radar and sprint rows are the prefabs captured from ChallengeGUI, so the win and
            // lose panels share them.
            finish.partialSpeedEntry = radarRow;
            finish.wdScoreGridSprint = Child<UIGrid>(go, "wdScoreGridSprint");
            finish.partialTimeEntry = sprintRow;
            // The search results start hidden, as do the gymkhana results below.
            finish.wdSearchScores = Hidden<UIWidget>(go, "wdSearchScores");
            finish.lbTargets = Child<UILabel>(finish.wdSearchScores.gameObject, "lbTargets");
            finish.lbTraps = Child<UILabel>(finish.wdSearchScores.gameObject, "lbTraps");
            finish.wdGymkanaScores = Hidden<UIWidget>(go, "wdGymkanaScores");
            GameObject skills = finish.wdGymkanaScores.gameObject;
            // Six gymkhana skill results, each built by Skill.
            finish.wdSpeed = Skill(skills, "wdSpeed");
            finish.wdDrift = Skill(skills, "wdDrift");
            finish.wdJump = Skill(skills, "wdJump");
            finish.wdScratch = Skill(skills, "wdScratch");
            finish.wdDestruction = Skill(skills, "wdDestruction");
            finish.wdSpin = Skill(skills, "wdSpin");
            return panel;
        }

        /// <summary>
        /// A skill result is a widget whose GUIWdGymkhanaPartialResult shows its value in an
        /// lbValue child label.
        /// </summary>
        static UIWidget Skill(GameObject parent, string name)
        {
            UIWidget widget = Child<UIWidget>(parent, name);
            widget.gameObject.AddComponent<GUIWdGymkhanaPartialResult>().lbValue = Child<UILabel>(widget.gameObject, "lbValue");
            return widget;
        }
    }
}
