/*
 * Holds left and right button references and has no behaviour of its own.
 */
using UnityEngine;

public class UIBattleFinalContentButtons : MonoBehaviour
{
	public UIButton left;
	public UIButton right;
}
