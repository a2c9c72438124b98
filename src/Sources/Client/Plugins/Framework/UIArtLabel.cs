/*
 * Loads a named texture from UI/Labels and shows it on the UITexture at the texture's own pixel
 * size; a null load leaves the old texture in place.
 */
using UnityEngine;

public class UIArtLabel : MonoBehaviour
{
    public UITexture tex;

    public async void SetLabel(string name)
    {
        Texture tex = await ResLoader.LoadTextureAsync("UI/Labels", name);
        if(tex != null)
        {
            this.tex.mainTexture = tex;
            this.tex.width = tex.width;
            this.tex.height = tex.height;
        }       
    }
}
