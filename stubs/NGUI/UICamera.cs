// Stand-in for NGUI's UICamera: the UI camera(s), the touches by id, the touch being handled, and Notify, which delivers an event by SendMessage (and logs "[ngui] <event> <object path>").
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
    }

    static readonly List<UICamera> sList = new List<UICamera>();
    static readonly Dictionary<int, MouseOrTouch> sTouches = new Dictionary<int, MouseOrTouch>();

    // The touch and its id while an event is being handled (set by whoever delivers a touch event; the player delivers none).
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;

    // The camera of the first enabled UICamera.
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in sList)
            {
                Camera cam = c.GetComponent<Camera>();
                if (cam != null)
                    return cam;
            }
            return null;
        }
    }

    // The camera handling the current event: the main UI camera.
    public static Camera currentCamera
    {
        // Always the main UI camera here, while NGUI gives the camera that caught the event being
        // handled.
        get { return mainCamera; }
    }

    void OnEnable() { sList.Add(this); }

    void OnDisable() { sList.Remove(this); }

    public static MouseOrTouch GetTouch(int id, bool createIfMissing)
    {
        MouseOrTouch t;
        if (!sTouches.TryGetValue(id, out t) && createIfMissing)
        {
            t = new MouseOrTouch();
            sTouches[id] = t;
        }
        return t;
    }

    // Sends the event to the object's behaviours (no error when none handles it).
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            // NGUI's Notify sends the message without this log line.
            Debug.Log("[ngui] " + funcName + " " + PathOf(go.transform));
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
