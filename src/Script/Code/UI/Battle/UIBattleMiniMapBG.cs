/*
 * Holds the point list and region that the minimap window copies after it loads this background.
 */
using UnityEngine;

public class UIBattleMiniMapBG : MonoBehaviour
{
    public Transform slotPointList;
    public UIWidget region;
}
