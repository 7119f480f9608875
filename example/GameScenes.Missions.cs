/*
 * Builds the missions part of the game setup. AddMissions puts a GUIUtils, coloured by
 * MissionsParts.Colours, and a MissionsManager on the managers object, then gives the manager
 * three MissionSlot components, each on its own child object with a distinct axis vector as
 * SlotID. MissionsParts wires the missions UI: Panel fills the top bar's hidden missions panel and
 * its three slot controllers through Slot, and GamePanel fills the in-game HUD panel with three
 * compact slots that point back to the top bar. Every named-child lookup goes through
 * CarsParts.Child, so both panels depend on children being found under the names written here.
 */
using UnityEngine;

public static partial class GameScenes
{
    /// <summary>
    /// The missions: MissionsManager with its three slots, each on an object of its own, and the
    /// colours and texts their panels show (GUIUtils).
    /// </summary>
    static partial void AddMissions(GameObject managers)
    {
        // GUIUtils is added and coloured before MissionsManager is added, so its colour fields are
        // already set when the manager joins it on the same object.
        MissionsParts.Colours(managers.AddComponent<GUIUtils>());
        MissionsManager missions = managers.AddComponent<MissionsManager>();
        // The three slots get the unit axes (1,0,0), (0,1,0) and (0,0,1) as SlotID, one per slot,
        // so no two slots share an ID.
        missions.slot1 = AddMissionSlot(managers, "MissionSlot1", Vector3.right);
        missions.slot2 = AddMissionSlot(managers, "MissionSlot2", Vector3.up);
        missions.slot3 = AddMissionSlot(managers, "MissionSlot3", Vector3.forward);
    }

    /// <summary>
    /// Creates a fresh object named after the slot, parents it under the managers object, adds the
    /// MissionSlot and sets its SlotID before handing it back for the manager's field.
    /// </summary>
    static MissionSlot AddMissionSlot(GameObject managers, string name, Vector3 slotID)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(managers.transform);
        MissionSlot slot = go.AddComponent<MissionSlot>();
        slot.SlotID = slotID;
        return slot;
    }

    /// <summary>What the scenes held for the missions, and the colours the inspector gave GUIUtils.</summary>
    public static class MissionsParts
    {
        /// <summary>
        /// Both Child overloads forward to CarsParts.Child, so missions lookups follow the same
        /// child-name rules as the cars code.
        /// </summary>
        static GameObject Child(GameObject parent, string name) => CarsParts.Child(parent, name);

        static T Child<T>(GameObject parent, string name) where T : Component => CarsParts.Child<T>(parent, name);

        /// <summary>The colours that the game's code reads, plain ones after their names.</summary>
        public static void Colours(GUIUtils utils)
        {
            // Each entry is an opaque RGB colour, since the three-argument Color constructor sets
            // alpha to 1; only white and black come from Color's named constants.
            utils.Blanco = Color.white;
            utils.Negro = Color.black;
            utils.GrisOscuro = new Color(0.25f, 0.25f, 0.25f);
            utils.GrisRebobinar = new Color(0.5f, 0.5f, 0.5f);
            utils.GrisDeseleccionado = new Color(0.6f, 0.6f, 0.6f);
            utils.GrisClaroFill = new Color(0.75f, 0.75f, 0.75f);
            utils.GrisClaroTickets = new Color(0.8f, 0.8f, 0.8f);
            utils.VerdeAguaOscuro = new Color(0.1f, 0.5f, 0.45f);
            utils.VerdeAguaClaro = new Color(0.4f, 0.85f, 0.75f);
            utils.VerdeAguaMuyClaro = new Color(0.75f, 1f, 0.95f);
            utils.RojoPrincipal = new Color(0.9f, 0.15f, 0.15f);
            utils.RojoReborde = new Color(0.6f, 0.05f, 0.05f);
            utils.AzulT1 = new Color(0.2f, 0.45f, 1f);
            utils.AzulLetrasBluprint = new Color(0.3f, 0.6f, 1f);
            utils.hardCurrencyIconL = new Color(1f, 0.8f, 0.1f);
            utils.PhotoNotCollected = new Color(0.5f, 0.5f, 0.5f);
            utils.PhotoDaily = new Color(1f, 0.8f, 0.2f);
            utils.PhotoDailyDegradateBottom = new Color(0.8f, 0.55f, 0.1f);
            utils.BulleyeBronce = new Color(0.8f, 0.5f, 0.2f);
            utils.BulleyeSilver = new Color(0.75f, 0.75f, 0.75f);
            utils.BulleyeGold = new Color(1f, 0.84f, 0f);
            utils.MisionVerdeBase = new Color(0.3f, 0.8f, 0.3f);
            utils.MisionVerdeCrono = new Color(0.2f, 0.7f, 0.2f);
            utils.MisionVerdeTitulo = new Color(0.15f, 0.6f, 0.15f);
            utils.MisionVerdeMuyBorde = new Color(0.1f, 0.45f, 0.1f);
            utils.MisionNaranjaBase = new Color(1f, 0.6f, 0.1f);
            utils.MisionNaranjaCrono = new Color(1f, 0.5f, 0f);
            utils.MisionNaranjaBorde = new Color(0.8f, 0.4f, 0f);
            utils.MisionMarronIcono = new Color(0.45f, 0.25f, 0.1f);
            utils.MisionRojoFondo = new Color(0.9f, 0.3f, 0.3f);
            utils.MisionRojoTitulo = new Color(0.8f, 0.15f, 0.15f);
            utils.MisionRojoBorde = new Color(0.6f, 0.1f, 0.1f);
        }

        /// <summary>
        /// The top bar's missions panel, hidden: the three slots, each with its first-time marker,
        /// and the drive and view-car buttons.
        /// </summary>
        public static void Panel(GUIWdTopBar topBar)
        {
            GameObject go = Child(topBar.gameObject, "pnMissions");
            // Deactivated before the components are added, so Unity defers their Awake until the
            // panel is shown, by which time every field below is filled. The panel is left hidden
            // here.
            go.SetActive(false);
            topBar.pnMissions = go.AddComponent<UIPanel>();
            GUIWdMissionsController panel = go.AddComponent<GUIWdMissionsController>();
            panel.guiWdTopBar = topBar;
            // Both arrays hold exactly three entries, filled by index in the loop, so
            // firstTime.missionSlots[i] is the marker inside panel.missionSlots[i].
            panel.missionSlots = new GUIWdMissionSlotController[3];
            GUIWdMissionsControllerFirstTime firstTime = go.AddComponent<GUIWdMissionsControllerFirstTime>();
            firstTime.missionSlots = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                // Names are 1-based: i = 0 gives "wdMissionSlot1" and i = 2 gives
                // "wdMissionSlot3".
                panel.missionSlots[i] = Slot(go, "wdMissionSlot" + (i + 1));
                // The marker is searched under the slot built on the line before, so that slot
                // must be assigned first.
                firstTime.missionSlots[i] = Child(panel.missionSlots[i].gameObject, "wdFirstTime");
            }
            // The drive button is kept in a field and wired to DriveButton; the view-car button
            // only gets its GoToGaraje call and no field.
            panel.wdDriveButton = Child<UIWidget>(go, "wdDriveButton");
            Button(panel.wdDriveButton.gameObject, panel, "DriveButton");
            Button(Child(go, "wdViewCarButton"), panel, "GoToGaraje");
        }

        /// <summary>A slot of the panel with its claim, claim x2 by video and skip by video buttons.</summary>
        static GUIWdMissionSlotController Slot(GameObject parent, string name)
        {
            // Looks the slot controller up under the panel, then wires every label, sprite, widget
            // and sound the controller holds, plus a TweenScale and a TweenAlpha on the slot
            // itself.
            GUIWdMissionSlotController slot = Child<GUIWdMissionSlotController>(parent, name);
            GameObject go = slot.gameObject;
            go.AddComponent<TweenScale>();
            go.AddComponent<TweenAlpha>();
            slot.lbMissionName = Child<UILabel>(go, "lbMissionName");
            slot.wdCompleted = Child<UIWidget>(go, "wdCompleted");
            slot.wdCompletedBot = Child<UIWidget>(go, "wdCompletedBot");
            slot.wdNextMission = Child<UIWidget>(go, "wdNextMission");
            slot.lbChronometer = Child<UILabel>(go, "lbChronometer");
            slot.spFillCircle = Child<UISprite>(go, "spFillCircle");
            slot.lbInfo = Child<UILabel>(go, "lbInfo");
            slot.lbNextMission = Child<UILabel>(go, "lbNextMission");
            slot.icCircle = Child<UILabel>(go, "icCircle");
            slot.wdClaimButtons = Child<UIWidget>(go, "wdClaimButtons");
            // Both claim buttons are looked up under wdClaimButtons, so that field has to be set
            // before them.
            Button(Child(slot.wdClaimButtons.gameObject, "btClaim"), slot, "Claim");
            Button(Child(slot.wdClaimButtons.gameObject, "btClaimX2"), slot, "ClaimByVideoReward");
            slot.wdSkipButton = Child<UIWidget>(go, "wdSkipButton");
            Button(slot.wdSkipButton.gameObject, slot, "SkipByVideoReward");
            slot.wdProgess = Child<UIWidget>(go, "wdProgess");
            // lbProgress and spFill are looked up under wdProgess, not the slot root, so wdProgess
            // has to be set first; the name's spelling has to match the child and the field.
            slot.lbProgress = Child<UILabel>(slot.wdProgess.gameObject, "lbProgress");
            slot.spFill = Child<UISprite>(slot.wdProgess.gameObject, "spFill");
            slot.lbRewardAmount = Child<UILabel>(go, "lbRewardAmount");
            // The reward amount label gets its own TweenScale, separate from the one on the slot
            // root.
            slot.lbRewardAmount.gameObject.AddComponent<TweenScale>();
            slot.spCronoBase = Child<UISprite>(go, "spCronoBase");
            slot.spBorder = Child<UISprite>(go, "spBorder");
            slot.spBase = Child<UISprite>(go, "spBase");
            slot.lbMissionIcon = Child<UILabel>(go, "lbMissionIcon");
            slot.lbCircleIcon = Child<UILabel>(go, "lbCircleIcon");
            // The two sounds are AudioSource components on named children, not bare clips.
            slot.clipCover = Child<AudioSource>(go, "clipCover");
            slot.clipBright = Child<AudioSource>(go, "clipBright");
            return slot;
        }

        /// <summary>
        /// The game's HUD missions panel: the three compact slots; a tap pauses and opens the top
        /// bar's missions.
        /// </summary>
        public static void GamePanel(GameObject hud, GUIWdTopBar topBar)
        {
            // Deactivated while its controller and slots are wired and reactivated at the end, so
            // the controller's Awake and OnEnable run only once every field is set.
            GameObject go = Child(hud, "wdMissionsGame");
            go.SetActive(false);
            GUIWdMissionsController panel = go.AddComponent<GUIWdMissionsController>();
            // isInGAME and the top bar reference set this HUD controller apart from the top bar's
            // own controller, which Panel builds.
            panel.isInGAME = true;
            panel.guiWdTopBar = topBar;
            // The whole panel object is the button: a tap anywhere on it calls OpenMissionsPanel.
            Button(go, panel, "OpenMissionsPanel");
            panel.missionSlotsGame = new GUIWdMissionSlotControllerGame[3];
            for (int i = 0; i < 3; i++)
            {
                // Each compact slot keeps its parts under wdContain, which carries the scale,
                // rotation and position tweens, so the fill sprites and icon below it move with
                // it.
                GUIWdMissionSlotControllerGame slot = Child<GUIWdMissionSlotControllerGame>(go, "wdMissionSlot" + (i + 1));
                slot.wdContain = Child(slot.gameObject, "wdContain");
                slot.wdContain.AddComponent<TweenScale>();
                slot.wdContain.AddComponent<TweenRotation>();
                slot.wdContain.AddComponent<TweenPosition>();
                slot.spFillCircle = Child<UISprite>(slot.wdContain, "spFillCircle");
                slot.spFillCircleBorder = Child<UISprite>(slot.wdContain, "spFillCircleBorder");
                slot.spFill = Child<UISprite>(slot.wdContain, "spFill");
                slot.lbIcon = Child<UILabel>(slot.wdContain, "lbIcon");
                panel.missionSlotsGame[i] = slot;
            }
            // Unlike the top bar's panel, this one ends active.
            go.SetActive(true);
        }
    }
}
