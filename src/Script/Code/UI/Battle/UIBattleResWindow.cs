/*
 * Window type that adds nothing to UIWindow.
 */
using UnityEngine;

public class UIBattleResWindow : UIWindow
{
}
