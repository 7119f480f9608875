// Stand-in for NGUI's UITexture: holds the texture it shows and whether it keeps its aspect.
public class UITexture : UIBasicSprite
{
    public bool fixedAspect;
}
