/*
 * Shows and changes the cloud login state: the label reads ON when ManagerSocial returns a
 * non-empty player id and OFF otherwise, refreshed on enable and on each language change.
 * Connecting starts a login whose callback updates the label and the leaderboards toggle.
 */
using UnityEngine;

public class GUIWdPlayerSettingsCloudSystem : MonoBehaviour
{
    [Header("Texto")] public  UILabel lbText;

    [Header("Panel Toogle state")] 
    public GUIWdToogleState guiWdPlayerSettingsLeaderboards;

    private GUIWdToogleState toogleState;

    private void Awake()
    {
        toogleState = GetComponent<GUIWdToogleState>();
    }

    private void OnEnable()
    {
        //Se suscribe para actualizar cuando cambia el idioma
        Localization.onLocalize += RefreshUser;
        RefreshUser();
    }


    private void OnDisable()
    {
        Localization.onLocalize -= RefreshUser;
    }

    private void DrawCloudConnected()
    {
        lbText.text = Localization.Get("ON");
    }

    private void DrawClickToConnect()
    {
        lbText.text = Localization.Get("OFF");
    }

    public void ConnectToCloudSystem()
    {
        // The result arrives later in LoginCallBack; nothing on screen changes until it runs.
        Singleton<ManagerSocial>.instance.Login(LoginCallBack);
    }

    private void LoginCallBack(bool success)
    {
        if (success)
        {
            // A successful login clears the conflict flag that disables cloud use and enables the
            // leaderboards toggle; a failed one shows OFF and disables it.
            Singleton<ManagerPlayerPrefs>.instance.cloudController.disableCloudByConflictUser = false;
            DrawCloudConnected();
            guiWdPlayerSettingsLeaderboards.Activate(true);
        }
        else
        {
            DrawClickToConnect();
            guiWdPlayerSettingsLeaderboards.Activate(false);
        }
    }

    private void OnApplicationPause(bool pause)
    {
    }

    private void RefreshUser()
    {
        if (Singleton<ManagerSocial>.instance.PlayerId() == string.Empty)
        {
            DrawClickToConnect();
        }
        else
        {
            DrawCloudConnected();
        }
    }
}
