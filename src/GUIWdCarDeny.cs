/*
 * A popup showing a car icon that sends the player to the garage on that car, through the scene
 * manager from other scenes or directly inside the main menu. Its back-button close action is
 * removed again when the popup is destroyed.
 */
using UnityEngine;

public class GUIWdCarDeny : MonoBehaviour
{
    public UISprite spCarIcon;
    public UIWidget wdButtonGarage;

    private int carId;

    private void OnEnable() {
        Singleton<BackButton>.instance.AddAction(ClosePopUp);
    }

    public void UpdateInfo(int carId) {
        this.carId = carId;

        // The sprite name is the prefix plus the id, e.g. id 5 gives CarIconAlpha_5.
        spCarIcon.spriteName = "CarIconAlpha_" + carId;
    }

    public void GoToGarage()
    {
        if (Singleton<ManagerScenes>.instance.GetCurrentMainScene() != MainScene.MAIN_MENU)
        {
            Singleton<ManagerScenes>.instance.GoToGarage(carId);
        }
        else if (GUIControllerMainMenu.instance && GUIWdTopBar.instance)
        {
            GUIControllerMainMenu.instance.garageCarsManager.ShowCarWithID(carId);
            GUIWdTopBar.instance.ShowChallenges();
            GUIControllerMainMenu.instance.GoToGarage();
            ClosePopUp();
        }
    }

    public void ClosePopUp() {
        Singleton<BackButton>.instance.RemoveAction(ClosePopUp);
        Destroy(this.gameObject);
    }
}
