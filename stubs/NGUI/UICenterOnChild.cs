// Stand-in for NGUI's UICenterOnChild: scrolls the scroll view above it so that a child sits at the panel's center.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    UIScrollView scrollView { get { return transform.parent != null ? transform.parent.GetComponentInParent<UIScrollView>() : null; } }

    void OnEnable() { Recenter(); }

    void Start()
    {
        UIScrollView sv = scrollView;
        if (sv != null)
            sv.onDragFinished += Recenter;
    }

    // Centers on the child nearest to the panel's center.
    void Recenter()
    {
        UIScrollView sv = scrollView;
        if (sv == null || !enabled)
            return;
        Vector3 center = PanelCenter(sv);
        Transform best = null;
        float bestDist = float.MaxValue;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform c = transform.GetChild(i);
            if (!c.gameObject.activeInHierarchy)
                continue;
            float d = (sv.transform.InverseTransformPoint(c.position) - center).sqrMagnitude;
            if (d < bestDist)
            {
                bestDist = d;
                best = c;
            }
        }
        if (best != null)
            CenterOn(best);
    }

    static Vector3 PanelCenter(UIScrollView sv)
    {
        UIPanel p = sv.GetComponent<UIPanel>();
        Vector4 clip = p != null ? p.finalClipRegion : new Vector4(0f, 0f, 0f, 0f);
        return new Vector3(clip.x, clip.y, 0f);
    }

    public void CenterOn(Transform target)
    {
        UIScrollView sv = scrollView;
        if (sv != null && target != null)
        {
            Vector3 offset = sv.transform.InverseTransformPoint(target.position) - PanelCenter(sv);
            if (sv.movement == UIScrollView.Movement.Horizontal)
                offset.y = 0f;
            else
                offset.x = 0f;
            offset.z = 0f;
            // The content jumps straight there in this stub, while NGUI's UICenterOnChild eases it
            // over with a SpringPanel.
            sv.MoveRelative(-offset);
        }
        centeredObject = target != null ? target.gameObject : null;
    }
}
