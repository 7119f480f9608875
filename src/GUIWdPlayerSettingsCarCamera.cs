/*
 * Switches the car camera setting between rear and interior, saves it in the player settings,
 * applies it to the loaded car, and keeps the label's text localized on enable and on every
 * language change.
 */
using UnityEngine;

public class GUIWdPlayerSettingsCarCamera : MonoBehaviour
{
    public UILabel lbText;

    private void OnEnable()
    {
        //Se suscribe para que cuando cambie el idioma actualice los textos
        Localization.onLocalize += Refresh;
        Refresh();
    }


    private void OnDisable()
    {
        Localization.onLocalize -= Refresh;
    }


    public void OnValueChange()
    {
        // Also covers any stored value other than the two handled cases: the switch leaves it
        // unchanged, so the result is the interior camera.
        var newCarCamera = CarCamera.INNER_CAMERA;
        switch (Singleton<ManagerPlayerSettigns>.instance.carCamera)
        {
            case CarCamera.BACK_CAMERA:
                newCarCamera = CarCamera.INNER_CAMERA;
                break;
            case CarCamera.INNER_CAMERA:
                newCarCamera = CarCamera.BACK_CAMERA;
                break;
        }


        Singleton<ManagerPlayerSettigns>.instance.carCamera = newCarCamera;
        UpdateLabelColor(newCarCamera);

        // Only a real loaded car gets the new mode; with no selected car or a dummy one, the
        // choice is only stored in the settings.
        if (Singleton<ManagerCarLoader>.instance.selectedCarStatus != null &&
            !Singleton<ManagerCarLoader>.instance.selectedCarStatus.dummy)
        {
            Singleton<ManagerCarLoader>.instance.selectedCarStatus.SetCameraMode(newCarCamera);
        }
    }

    /// <summary>
    /// Sets the label to the localized name of the given camera; any other value leaves the text as
    /// it was.
    /// </summary>
    private void UpdateLabelColor(CarCamera camera)
    {
        switch (camera)
        {
            case CarCamera.BACK_CAMERA:
                lbText.text = Localization.Get("settings_camera_rear");
                break;
            case CarCamera.INNER_CAMERA:
                lbText.text = Localization.Get("settings_camera_interior");
                break;
        }
    }
    private void Refresh()
    {
        UpdateLabelColor(Singleton<ManagerPlayerSettigns>.instance.carCamera);
    }
}
