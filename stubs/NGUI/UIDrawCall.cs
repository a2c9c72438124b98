// Stand-in for NGUI's UIDrawCall: the clipping modes and the render queue a panel's batch would get. Nothing is drawn.
public class UIDrawCall
{
    public enum Clipping { None, SoftClip }

    public int renderQueue = 3000;
}
