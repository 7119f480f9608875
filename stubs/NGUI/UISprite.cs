// Stand-in for NGUI's UISprite: holds the sprite name it shows.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] string mSpriteName;

    public string spriteName
    {
        get => mSpriteName;
        set => mSpriteName = value;
    }
}
