/*
 * Ends a battle on the client when the final reward notice arrives. The handler records a passed
 * guide level for the novice map, and only in the Battle domain collects drops and starts a
 * coroutine. That coroutine plays the ending and then opens the result window chosen by
 * victory_flag. A report command for an illegal player can also be sent from here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using NetIOLayer;

public class NetBattleFinalReward
{
    public static bool OnFC_PVP_FinalRewardUI_Msg(NetIOLayer.FC_PVP_FinalRewardUI_Msg msg)
    {
        // Any nonzero victory_flag counts here, including -2 and -3. This runs before the domain
        // check, so it is sent outside battle too. NoviceMapId falls back to 0 when it is not
        // configured.
        if (SingletonObject<Config>.Get().world_param.GetParamValue("NoviceMapId",0) == msg.data.map_level_id
            && msg.data.victory_flag != 0)
        {
            Net.Get().SendCG_PassGuidePoint_Msg(NetIOLayer.EGuidePointBit.PassGuideLevel);
        }

        if (SingletonObject<LevelStartor>.Get().domain != LevelStartor.EDomain.Battle)
        {
            return false;
        }

        if (SingletonObject<SceneObjectMgr>.Get() != null)
        {
            SingletonObject<SceneObjectMgr>.Get().CollectDropItems();
        }

        SingletonObject<NetObject>.Get().StartCoroutine(NetBattleFinalReward.CoOnFC_PVP_FinalRewardUI_Msg(msg));
        return true;
    }

    private static IEnumerator CoOnFC_PVP_FinalRewardUI_Msg(NetIOLayer.FC_PVP_FinalRewardUI_Msg msg)
    {
        UIInterface.HideWindow(EWindow.UIBattleSelectBuffWindow);
        // The final-animation flag stays set through the boss, camera and win or loss delays and
        // is cleared before the window opens.
        SingletonObject<DataCenterBattle>.Get().SetIsFinalAnimation(true);
        if (SingletonObject<BossMgr>.Get().HaveBoss())
        {
            yield return new WaitForSeconds(1f);
        }

        if (SingletonObject<CameraCtrl>.Get().followCameraSlot != null)
        {
            WaitForEndOfFrame end_of_frame = new WaitForEndOfFrame();
            // Waits frame by frame until the camera no longer follows a slot, then waits another
            // half second.
            while (SingletonObject<CameraCtrl>.Get().followCameraSlot != null)
            {
                yield return end_of_frame;
            }
            yield return new WaitForSeconds(0.5f);
        }

        // The default of 2 seconds applies when FinalRewardSuccessWaitTime is not configured, and
        // the win and loss branches both read that key. Flags -2 and -3 skip this wait entirely.
        float waitTime = 2;
        if (msg.data.victory_flag == 1)
        {
            SingletonObject<CameraCtrl>.Get().FocusSelf();
            Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
            if (actor != null)
            {
                actor.PlaySentence("胜利");
            }
            ConfigWordParam param = SingletonObject<Config>.Get().local_param.FindParam("FinalRewardSuccessWaitTime");
            if (param != null)
            {
                waitTime = param.value.floatValue;
            }
            SingletonObject<SoundMgr>.Get()?.PlaySound("victory");
            SingletonObject<SoundMgr>.Get()?.RePlayPrevBGM();
            yield return new WaitForSeconds(waitTime);
        }
        else if(msg.data.victory_flag == 0)
        {
            Actor actor = SingletonObject<ActorMgr>.Get().selfActor;
            if (actor != null)
            {
                actor.PlaySentence("失败");
            }
            ConfigWordParam param = SingletonObject<Config>.Get().local_param.FindParam("FinalRewardSuccessWaitTime");
            if (param != null)
            {
                waitTime = param.value.floatValue;
            }
            SingletonObject<SoundMgr>.Get()?.PlayMusic("defeat");
            yield return new WaitForSeconds(waitTime);
        }
        SingletonObject<DataCenterBattle>.Get().SetIsFinalAnimation(false);

        // Flags 1 and -2 open the success window, passing true as its last argument for -2; flags
        // 0 and -3 open the failed window, passing true for -3. Any other flag opens no window.
        // Only the success path stops the self AI and pauses the level.
        if (msg.data.victory_flag == 1 || msg.data.victory_flag == -2)
        {
            UIInterface.ShowUIBattleFinalSuccessWindow(msg.data.buff_list, msg.data.monster_drop, msg.data.levle_reward,
                msg.data.buy_relive_left_seconds, msg.data.buy_relive_index, msg.data.contribute_list, msg.data.victory_flag == -2);
            SingletonObject<ActorMgr>.Get().StopSelfAI();
            SingletonObject<LevelStartor>.Get().isPaused.value = true;
        }
        else if(msg.data.victory_flag == 0 || msg.data.victory_flag == -3)
        {
            UIInterface.ShowUIBattleFinalFailedWindow(msg.data.buff_list, msg.data.monster_drop, msg.data.buy_relive_left_seconds,
                msg.data.buy_relive_index, msg.data.free_relive_index, msg.data.contribute_list, msg.data.hurt_source_list, msg.data.victory_flag == -3);
        }
        SingletonObject<SceneObjectMgr>.Get().CollectDropItems();
    }
    
    public static void SendCF_ReportIllegalPlayer_Cmd(NetIOLayer.ReportIllegalPlayerCmd reportCmd)
    {
        NetIOLayer.CF_ReportIllegalPlayer_Cmd req = new NetIOLayer.CF_ReportIllegalPlayer_Cmd();
        req.data = reportCmd;
        Net.Get().Send(req);
    }
}
