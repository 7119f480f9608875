using UnityEngine;

/// <summary>
/// Screen captures. Nothing is rendered here, so a capture is a blank texture of the screen's size.
/// </summary>
public static class ImageHelper
{
    public static Texture2D GetScreenshotAsTexture()
    {
        return new Texture2D(Screen.width, Screen.height);
    }
}
