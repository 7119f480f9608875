/*
 * Fills the bought-car popup with the car icon and the IR label. The tier sprites, buttons and
 * panel are only held as references.
 */
using UnityEngine;

public class GUICarBought : MonoBehaviour
{

    public UISprite spCar;
    public UILabel lbIRInfo;
    public UISprite spIRTier;
    public UISprite spIRDegradedTier;
    public UIWidget wdGoToGameTutorial;
    public UIWidget wdClosePopupButton;
    public UIPanel pnCarBought;


    public void UpdateInfo(CarInfo carInfo)
    {
        // The sprite name is built from the ID, for example ID 7 gives "CarIconAlpha_7".
        spCar.spriteName = "CarIconAlpha_" + carInfo.ID.ToString();
        lbIRInfo.text = carInfo.IR.ToString();
    }

}
