// 装备部位（ConfigEquipmentStat.equipment_part）
public enum EActorEquip
{
}
