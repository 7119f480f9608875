/*
 * Shows a car's sprite, chosen by the car's name, and its IR with "IR " in front.
 */
using UnityEngine;

public class GUICarBoughtNotCoins : MonoBehaviour
{

    public UISprite spCar;
    public UILabel lbIRInfo;

    public void UpdateInfo(CarInfo carInfo)
    {
        spCar.spriteName = "" + carInfo.name;
        lbIRInfo.text = "IR " + carInfo.IR;
    }

}
