using UnityEngine;

/// <summary>
/// One section of a segmented fill bar.
/// </summary>
public class GUIWdFillSection : MonoBehaviour
{
    public void UpdateGUI(float fillAmount)
    {
        throw new System.NotImplementedException("rewards, issue 9");
    }
}
