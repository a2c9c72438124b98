/*
 * Applies server battle notices to client state. Level progress totals and the big and small star
 * lists are copied into DataCenterBattle before the progress window is resynced. Server-reported
 * positions are stored as debugServerPos on each actor that exists locally. The remaining fight
 * time is stored, and the high-pressure wave notice opens its window with a flag.
 */
using UnityEngine;

public class NetBattle
{
  public static bool OnFC_PVP_HatchMonsterProgress_Msg(NetIOLayer.FC_PVP_HatchMonsterProgress_Msg msg)
  {
    SingletonObject<DataCenterBattle>.Get().monsterProgressTotal = msg.data.total;
    SingletonObject<DataCenterBattle>.Get().monsterProgressCurIndex = msg.data.progress;
    SingletonObject<DataCenterBattle>.Get().big_star_list = msg.data.big_star_list;
    SingletonObject<DataCenterBattle>.Get().small_star_list = msg.data.small_star_list;
    UIInterface.UIBattleLevelProgressWindowSync();
    return false;
  }

  public static bool OnFC_PVP_NoticeActorPositionList_Msg(
    NetIOLayer.FC_PVP_NoticeActorPositionList_Msg msg)
  {
    foreach (NetIOLayer.ActorPositionMsg data in msg.data.data_array)
    {
      Actor actor = SingletonObject<ActorMgr>.Get().FindActor(data.actor_id);
      if (actor != null)
        actor.debugServerPos = Util.NetToLocal(data.position);
    }
    return false;
  }

  public static bool OnFC_PVP_NoticeFightMaxLeftSeconds_Msg(
    NetIOLayer.FC_PVP_NoticeFightMaxLeftSeconds_Msg msg)
  {
    // Stored as an absolute value, so a payload of -30 and a payload of 30 both give 30.
    SingletonObject<DataCenterBattle>.Get().battleLeftTime = Mathf.Abs(msg.data);
    return false;
  }

  public static bool OnFC_PVP_NoticeHighPressWave_Msg(
    NetIOLayer.FC_PVP_NoticeHighPressWave_Msg msg)
  {
    // Only a payload of exactly 1 passes true; any other value, including 2, passes false.
    UIInterface.ShowUIBattleHighWaveWindow(msg.data == 1);
    return true;
  }
}
