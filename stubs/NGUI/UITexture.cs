// Stand-in for NGUI's UITexture: a widget showing a texture through a uv rectangle. Nothing is drawn.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
