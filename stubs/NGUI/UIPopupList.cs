// Stand-in for NGUI's UIPopupList: the game only reads the list whose choice is changing (current); no list changes here.
public class UIPopupList : UnityEngine.MonoBehaviour
{
    public static UIPopupList current;
}
