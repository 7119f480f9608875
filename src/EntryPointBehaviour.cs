/*
 * Looks up its ChallengeInfo by cluster on each enable. When both the info and the icon prefab
 * exist, it adds the icon as a child of the scene's entry-point panel and positions it over this
 * transform. The icon's visibility follows camera visibility, the challenge-mode and free-mode
 * events (through Hide and Show) and the challenges-reload event. Trigger colliders call
 * PlayerEnters and PlayerExits, which drive the shared EntryPointGUILogic start panel.
 */
using UnityEngine;

/// <summary>
/// World marker for a challenge entry. It owns an NGUI 2D icon that is created on each enable, in
/// place of the previous one, and destroyed with this object.
/// </summary>
public class EntryPointBehaviour : MonoBehaviour
{
    /// <summary>
    /// Key passed to ManagerChallenge to find this marker's ChallengeInfo. On becoming visible, the
    /// icon is shown only when this value is above zero.
    /// </summary>
    public int cluster;
    public ChallengeInfo sp_instance;
    public GameObject[] children;
    public GameObject EntryPoint2DElementGameObject;
    private GameObject instanceEntryPointGameObject;
    /// <summary>
    /// Set by Hide and cleared by Show. It keeps OnBecameVisible from reactivating the icon during
    /// challenge mode.
    /// </summary>
    private bool visualsAreHidden;
    private GameObject scenario;

    public EntryPointGUILogic guiLogic { get; set; }

    /// <summary>
    /// Reactivates the icon only when a challenge was found, visuals are not hidden and cluster is
    /// positive. With no challenge found, the icon is turned off.
    /// </summary>
    void OnBecameVisible()
    {
        if (sp_instance)
        {
            if (!visualsAreHidden && this.cluster > 0)
            {
                this.instanceEntryPointGameObject.SetActive(true);
            }
        }
        else if (this.instanceEntryPointGameObject)
        {
            this.instanceEntryPointGameObject.SetActive(false);
        }
    }

    void OnBecameInvisible()
    {
        if (this.instanceEntryPointGameObject != null)
        {
            this.instanceEntryPointGameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        visualsAreHidden = true;
        this.EnableEntryPoint(false);
    }

    public void Show()
    {
        visualsAreHidden = false;
        this.EnableEntryPoint(true);
    }
    /// <summary>
    /// Toggles every object in children together with the icon, so the marker and its 2D element
    /// appear and disappear as one.
    /// </summary>
    private void EnableEntryPoint(bool active)
    {
        foreach (GameObject child in children)
        {
            child.SetActive(active);
        }
        NGUITools.SetActive(this.instanceEntryPointGameObject, active);
    }
    public void OnEnable()
    {
        this.sp_instance = Singleton<ManagerChallenge>.instance.FindChallengeInfoByCluster(this.cluster);

        // The icon of an earlier enable is destroyed first, so only one stays in the panel.
        Destroy(this.instanceEntryPointGameObject);
        if (this.EntryPoint2DElementGameObject && this.sp_instance)
        {
            this.instanceEntryPointGameObject = NGUITools.AddChild(Scene2GameLogic.instance.pnEntryPoints.gameObject, this.EntryPoint2DElementGameObject);
            // Resets the added child's scale to 1 on each axis before it is placed over this
            // marker's world position.
            this.instanceEntryPointGameObject.transform.localScale = new Vector3(1, 1, 1);
            this.instanceEntryPointGameObject.GetComponentInChildren<Reposition2DElementOnWorldPosition>().Reposition(base.transform);
        }

        // Subscribed on every enable and removed in OnDisable, so each handler is attached once
        // per enabled period.
        Scene2GameLogic.OnChallengeModeEnter += new ChallengeMode(Hide);
        Scene2GameLogic.OnFreeModeEnter += new FreeMode(Show);
        ManagerChallengeChronometer.OnChallengesAvailableReload += new ManagerChallengeChronometer.ChallengesAvailableReloadCallBack(OnChallengesAvailableReload);
    }

    public void OnDisable()
    {
        Scene2GameLogic.OnChallengeModeEnter -= new ChallengeMode(Hide);
        Scene2GameLogic.OnFreeModeEnter -= new FreeMode(Show);
        ManagerChallengeChronometer.OnChallengesAvailableReload -= new ManagerChallengeChronometer.ChallengesAvailableReloadCallBack(OnChallengesAvailableReload);
    }

    public void Start()
    {
        // Start runs after the first OnEnable, so the icon built there already exists when its UI
        // is filled.
        FindChallengeInstance();
    }

    public void Init()
    {
        FindChallengeInstance();
    }
    private void FindChallengeInstance()
    {
        if (this.sp_instance && this.EntryPoint2DElementGameObject)
        {
            this.instanceEntryPointGameObject.GetComponentInChildren<GUIChallangeEntryPoint2DElement>().SetElementUI(this.sp_instance);
        }
    }
    /// <summary>
    /// Shows the icon again whenever the chronometer reloads the available challenges.
    /// </summary>
    private void OnChallengesAvailableReload()
    {
        if (this.instanceEntryPointGameObject)
        {
            this.instanceEntryPointGameObject.SetActive(true);
        }
    }

    public void PlayerEnters()
    {
        if (guiLogic == null)
        {
            guiLogic = FindObjectOfType<EntryPointGUILogic>();
        }

        // Registers this marker as the one the start panel acts on, before either branch runs, so
        // it becomes current even when no panel opens.
        guiLogic.currentEntryPoint = this;
        // Opens the panel when the challenge key is in the chronometer's available set and passes
        // the stored value. In debug mode, an unavailable challenge still opens with -1 as the car
        // ID.
        if (sp_instance != null && Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges.ContainsKey(sp_instance.playerPrefsKey))
        {
            guiLogic.InitializeChallengeData(sp_instance, Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges[sp_instance.playerPrefsKey]);
            guiLogic.ShowStartChallengePanel();
        }
        else if (sp_instance != null && Singleton<ManagerChallenge>.instance.debugChallenges)
        {
            guiLogic.InitializeChallengeData(sp_instance, -1);
            guiLogic.ShowStartChallengePanel();
        }
    }
    public void PlayerExits()
    {
        if (guiLogic == null)
        {
            guiLogic = FindObjectOfType<EntryPointGUILogic>();
        }

        guiLogic.HideStartChallengePanel();
    }
    public ChallengeInfo GetCurrentChallengInfo()
    {
        return this.sp_instance;
    }
    void OnDestroy()
    {
        Destroy(this.instanceEntryPointGameObject);
    }
}
