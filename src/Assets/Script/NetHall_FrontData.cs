/*
 * Applies the player's front data snapshot to the client data stores and marks when it is
 * complete. After SendCG_PullMainUIData_Cmd, OnGC_NoticePlayerFrontData_Msg spreads one message
 * over the player info, hero, pet, diary, level and chat stores. OnGC_NoticeMainUIDataEnd_Msg then
 * sets frontDataFinished.
 */
using NetIOLayer;
using UnityEngine;
public class NetHallFrontData
{
    static public void SendCG_PullMainUIData_Cmd()
    {
        CG_PullMainUIData_Cmd msgCG = new CG_PullMainUIData_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }

    static public bool OnGC_NoticePlayerFrontData_Msg(GC_NoticePlayerFrontData_Msg msg)
    {
        // The whole message is kept as hallData, and later code reads fields such as
        // daily_sign_time from it. The lines below also copy single fields into their own values.
        SingletonObject<DataCenterPlayerInfo>.Get().hallData.value = msg.data;
        SingletonObject<DataCenterPlayerInfo>.Get().bitset.value = msg.data.guide_bitset;
        SingletonObject<DataCenterPlayerInfo>.Get().magicCrystal.value = msg.data.magic_crystal;
        SingletonObject<DataCenterPlayerInfo>.Get().magicDiamond.value = msg.data.magic_diamond;
        SingletonObject<DataCenterPlayerInfo>.Get().playerLevel.value = msg.data.player_level;

        // The server sends a skin id. It is mapped to its hero id, stored as the server's choice
        // and also made the current selection.
        SingletonObject<DataCenterHero>.Get().selectedHeroIDFromNet = ConfigSkin.SkinIDToHeroID(msg.data.ctrl_skin_id);
        SingletonObject<DataCenterHero>.Get().SelectHero(ConfigSkin.SkinIDToHeroID(msg.data.ctrl_skin_id));

        SingletonObject<DataCenterPet>.Get().SetCtrlPet(msg.data.ctrl_pet_id, msg.data.ctrl_pet_combat_value);

        SingletonObject<DataCenterPlayerInfo>.Get().avatarID.value = msg.data.avatar_id;

        // 任务点数数据
        PlayerMissionPointMsg missionPointMsg = new PlayerMissionPointMsg();
        // Mission and achievement totals arrive as flat fields in the front data. They are
        // repacked into their own message types before being handed to the diary store.
        missionPointMsg.prize_mission_bitset = msg.data.prize_mission_bitset;
        missionPointMsg.total_mission_point = msg.data.total_mission_point;
        SingletonObject<DataCenterAdventureDiary>.Get().SetMissionPointMsg(missionPointMsg);

        // 成就点数数据
        PlayerAchievementPointMsg achievementPointMsg = new PlayerAchievementPointMsg();
        achievementPointMsg.prize_achievement_bitset = msg.data.prize_achievement_bitset;
        achievementPointMsg.total_achievement_point = msg.data.total_achievement_point;
        SingletonObject<DataCenterAdventureDiary>.Get().SetAchievementPointMsg(achievementPointMsg);

        // 试炼之塔关卡通关数据
        SingletonObject<DataCenterLevel>.Get().SetPassTowerLevel(msg.data.tower_pass_bitset0031_clear, msg.data.tower_pass_bitset0031_const);
        SingletonObject<DataCenterChatMsg>.Get().SetChatLockEndTime(msg.data.chat_lock_end_time);
        return false;
    }

    static public bool OnGC_NoticeMainUIDataEnd_Msg(GC_NoticeMainUIDataEnd_Msg msg)
    {
        // Setting this flag is the only work done for the end message. It marks that the front
        // data sent before it has been applied.
        SingletonObject<DataCenterPlayerInfo>.Get().frontDataFinished.value = true;
        return false;
    }
};
