// Stand-in for NGUI's UILabel: holds its text (an empty or null text is kept as "").
using UnityEngine;

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text
    {
        get => mText;
        set => mText = string.IsNullOrEmpty(value) ? "" : value;
    }
}
