// Stand-in for NGUI's UISlider: a progress bar the user can drag (same value and notification).
public class UISlider : UIProgressBar
{
}
