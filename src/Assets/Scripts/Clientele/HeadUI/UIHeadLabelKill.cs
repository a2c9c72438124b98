using UnityEngine;

/// <summary>
/// 怪物死亡
/// </summary>
public class UIHeadLabelKill : UIHeadLabel
{
}
