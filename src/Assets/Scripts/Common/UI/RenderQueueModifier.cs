/*
 * Keeps the materials of the child renderers next to a UI widget's draw-call render queue,
 * checking on every fixed update. FRONT places them one queue above the draw call and BACK one
 * below. CLIP decides per renderer from its local z. The target defaults to the nearest UIWidget
 * in the parents when none is set.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour
{
    public UIWidget m_target;
    public RenderType m_type = RenderType.FRONT;

    private Renderer[] _renderers;
    private int _lastQueue = 0;

    private Renderer[] allRenderers
    {
        get
        {
            // The renderers are collected once. Renderers added as children later are not
            // included.
            if (_renderers == null)
            {
                _renderers = GetComponentsInChildren<Renderer>();
            }
            return _renderers;
        }
    }

    private void Start()
    {
        if (m_target == null)
        {
            m_target = GetComponentInParent<UIWidget>();
        }
    }

    private void OnEnable()
    {
        if (m_target == null)
        {
            m_target = GetComponentInParent<UIWidget>();
        }
    }

    /// <summary>
    /// Running in FixedUpdate follows the draw call's queue at the physics rate, not every rendered
    /// frame.
    /// </summary>
    private void FixedUpdate()
    {
        DoModify();
    }

    public void SetTarget(UIWidget wid)
    {
        m_target = wid;
    }

	private void SetRenderQueue(int renderQueue)
	{
	    for (int i = 0; i < allRenderers.Length; ++i)
	    {
	        // Renderer.material gives this renderer its own material instance, so the change does
	        // not reach the shared material.
	        Material m = allRenderers[i].material;
	        if (m)
	        {
	            m.renderQueue = renderQueue;
	        }
	    }
	}

    public void DoModify()
    {
        // Nothing is changed until the widget has been assigned a draw call.
        if (m_target == null || m_target.drawCall == null)
        {
            return;
        }

        int value = m_target.drawCall.renderQueue;
        if (m_type == RenderType.CLIP)
        {
            for (int i = 0; i < allRenderers.Length; ++i)
            {
                Material m = allRenderers[i].material;
                if (m)
                {
                    // A local z of 0 or less goes in front and a positive z goes behind. With a
                    // queue of 3000, that gives 3001 or 2999. This is applied on every call,
                    // without the _lastQueue check.
                    _lastQueue = value + ((allRenderers[i].transform.localPosition.z <= 0) ? 1 : -1);
                    m.renderQueue = _lastQueue;
                }
            }
        }
        else
        {
            // With a queue of 3000, FRONT gives 3001 and BACK 2999. The materials are written only
            // when that result changes.
            value += (m_type == RenderType.FRONT) ? 1 : -1;
            if (_lastQueue != value)
            {
                _lastQueue = value;
                SetRenderQueue(_lastQueue);
            }
        }
        
    }

    public enum RenderType
    {
        FRONT,
        BACK,
        CLIP
    }
}
