// Stand-in for NGUI's UISprite: a sprite named from an atlas (no atlas here; the name is kept).
public class UISprite : UIBasicSprite
{
    public string spriteName;
}
