/*
 * Holds scratch battle counters: accumulated monster damage, monster deaths, own skill uses and a
 * transport-door flag.
 */
using UnityEngine;

public class DataCenterBattleTmp : SingletonObject<DataCenterBattleTmp>
{
    /// 累计怪兽受伤帐本
    public ValueDelegateInt monsterAccumulateDamage = new ValueDelegateInt();
    public int monsterDieCount=0;
    public ValueDelegateInt selfUseSkillCount = new ValueDelegateInt();
    public bool isInTransportDoor = false;

}
