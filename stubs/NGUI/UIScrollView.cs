// Stand-in for NGUI's UIScrollView: scrolls its panel's content by moving the panel and shifting its clip offset the other way; drags (from UIDragScrollView) move it along its movement axis and report start and end.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    Vector3 mStartPosition;
    Vector2 mStartClipOffset;
    bool mPressed;
    bool mDragStarted;

    UIPanel panel { get { return GetComponent<UIPanel>(); } }

    void Awake()
    {
        mStartPosition = transform.localPosition;
        UIPanel p = panel;
        if (p != null)
            mStartClipOffset = p.clipOffset;
    }

    // Moves the content by 'relative' (panel space), keeping the clip window where it is on screen.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null)
            p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
    }

    // Back to the scroll position the view had when it was created.
    public void ResetPosition()
    {
        transform.localPosition = mStartPosition;
        UIPanel p = panel;
        if (p != null)
            p.clipOffset = mStartClipOffset;
    }

    // Would refresh scroll bars; there are none here.
    public void UpdatePosition() { }

    // Would stop the spring that eases the content back into bounds; content here never springs.
    public void DisableSpring() { }

    public void Press(bool pressed)
    {
        mPressed = pressed;
        if (!pressed && mDragStarted)
        {
            mDragStarted = false;
            if (onDragFinished != null)
                onDragFinished();
        }
    }

    // A drag of 'delta' screen pixels, applied along the allowed axis.
    public void Drag(Vector2 delta)
    {
        if (!mPressed)
            return;
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null)
                onDragStarted();
        }
        if (movement == Movement.Horizontal)
            delta.y = 0f;
        else
            delta.x = 0f;
        MoveRelative(new Vector3(delta.x, delta.y, 0f));
    }
}
