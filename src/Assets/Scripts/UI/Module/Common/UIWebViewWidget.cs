/*
 * Base class for page rows. Awake finds the owning UIWebView and the row's UIWidget, and
 * UpdateSize keeps that widget's height and collider matched.
 */
using UnityEngine;

public class UIWebViewWidget : MonoBehaviour
{
    protected UIWebView mWebView;
    protected UIWidget mWidget;

    protected virtual void Awake()
    {
        mWebView = GetComponentInParent<UIWebView>();
        mWidget = GetComponent<UIWidget>();
    }

    protected void UpdateSize(int height)
    {
        mWidget.height = height;
        GetComponent<BoxCollider>().size = new Vector3(mWidget.width, mWidget.height);
    }
}
