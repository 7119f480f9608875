// Stand-in for NGUI's UISlider: a progress bar the player drags; the host sets value for a drag.
public class UISlider : UIProgressBar
{
}
