/*
 * Colors the leaderboards button by login state and opens the leaderboards behind a login; a
 * non-empty player id selects the connected colors, an empty one the click-to-connect colors.
 */
using UnityEngine;

public class GUIWdPlayerSettingsLeaderboards : MonoBehaviour
{
    [Header("Fondo")] public UISprite spBakcground;

    public UISprite spBakcgroundBorde;

    private void OnEnable()
    {
        RefreshUser();
    }

    public void DrawCloudConnected()
    {
        spBakcground.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;
        spBakcgroundBorde.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
    }

    public void DrawClickToConnect()
    {
        spBakcground.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
        spBakcgroundBorde.color = Singleton<GUIUtils>.instance.GrisOscuro;
    }

    public void ShowLedearBoards()
    {
        // The leaderboard UI opens only if the login reports success; a failed login changes
        // nothing, not even the colors.
        Singleton<ManagerSocial>.instance.Login(LoginCallBack);
    }

    private void LoginCallBack(bool success)
    {
        if (success)
        {
            Singleton<ManagerSocial>.instance.ShowLeaderboardUI();
        }
    }

    private void OnApplicationPause(bool pause)
    {
        // Runs on both pause and resume, so a login state that changed in the background shows on
        // return.
        RefreshUser();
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
