/*
 * Title row that copies its widget's height to the row every frame.
 */
using UnityEngine;

public class UIWebViewTitle : UIWebViewWidget 
{
    public UILabel label;
    public UIWidget widget;
    void Update() 
    {
        if (widget != null) 
        {
            UpdateSize(widget.height);
        }
    }
}
