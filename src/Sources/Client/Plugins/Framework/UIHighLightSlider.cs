/*
 * Keeps a highlight sprite at the end of the slider fill, in edit mode too: width 200 at value
 * 0.25 puts it at x 50.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIHighLightSlider : MonoBehaviour
{
    public UISlider slider;
    public UIWidget foreSprite;
    public UISprite highlightSprite;

    void LateUpdate()
    {
        if(highlightSprite != null && foreSprite != null && slider != null)
        {
            highlightSprite.transform.localPosition = new Vector3(foreSprite.width * slider.value, 0, 0);
        }
    }
}
