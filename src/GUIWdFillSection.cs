using UnityEngine;

/// <summary>
/// One section of a segmented fill bar.
/// </summary>
public class GUIWdFillSection : MonoBehaviour
{
    public UISprite spFill;

    public void UpdateGUI(float fillAmount)
    {
        spFill.fillAmount = fillAmount;
    }
}
