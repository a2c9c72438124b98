/*
 * Sets the widget to the screen's pixel size every frame.
 */
using UnityEngine;

public class UIFitScreen : MonoBehaviour
{
    public UIWidget widget;
    void Update()
    {
        widget.width = Screen.width;
        widget.height = Screen.height;
    }
}
