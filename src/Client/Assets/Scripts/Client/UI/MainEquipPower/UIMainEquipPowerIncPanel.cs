/*
 * Holds two label references: one for a current value and one for its increment.
 */
using UnityEngine;

public class UIMainEquipPowerIncPanel : MonoBehaviour
{
    public UILabel curValueLabel;
    public UILabel incValueLabel;
}
