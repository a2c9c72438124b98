// Stand-in for NGUI's NGUITools (the helpers used here).
using UnityEngine;

public static class NGUITools
{
    // Puts every object below t (not t itself) on the layer.
    public static void SetChildLayer(Transform t, int layer)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            child.gameObject.layer = layer;
            SetChildLayer(child, layer);
        }
    }
}
