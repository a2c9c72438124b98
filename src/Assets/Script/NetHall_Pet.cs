/*
 * Sends pet commands (set the controlled pet, rename, pull the list, feed) and applies the replies
 * to DataCenterPet. Replies to set and rename update the pet store on success and pass other codes
 * to Net error handling.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallPet
{
    static public void SendCG_SetCtrlPet_Cmd(int id)
    {
        CG_SetCtrlPet_Cmd msgCG = new CG_SetCtrlPet_Cmd();
        msgCG.data = id;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_SetCtrlPet_Msg(GC_SetCtrlPet_Msg msg)
    {
        if(EResponseCode.Success == msg.data.response_code)
        {
            // The pet id and combat value are taken from the reply, not from the id that was sent.
            SingletonObject<DataCenterPet>.Get().SetCtrlPet(msg.data.pet_id, msg.data.pet_combat_value);
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }
        return false;
    }
    static public void SendCG_SetPetNick_Cmd(int petId, string petNick)
    {
        CG_SetPetNick_Cmd msgCG = new CG_SetPetNick_Cmd();
        msgCG.data.pet_id = petId;
        msgCG.data.nick_name= petNick;
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_SetPetNick_Msg(GC_SetPetNick_Msg msg)
    {
        if (EResponseCode.Success == msg.data.response_code)
        {
            // On a successful pet rename, the same nickname change window used for player
            // nicknames is closed.
            SingletonObject<UI>.Get().HideWindow(EWindow.UIMainNicknameChangeWindow);
            SingletonObject<DataCenterPet>.Get().SetOnePetNicknameByID(msg.data.pet_id, msg.data.nick_name);
        }
        else
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }
        return false;
    }
    //==================================================
    static public void SendCG_PullPetList_Cmd()
    {
        CG_PullPetList_Cmd msgCG = new CG_PullPetList_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
    static public bool OnGC_NoticePetList_Msg(GC_NoticePetList_Msg msg)
    {
        SingletonObject<DataCenterPet>.Get().SetNetPetListData(msg.data.data_array);
        return true;
    }
    static public bool OnGC_NoticePetData_Msg(GC_NoticePetData_Msg msg)
    {
        SingletonObject<DataCenterPet>.Get().SetOnePetByData(msg.data);
        // Hero power is recomputed after each single pet update.
        SingletonObject<DataCenterHero>.Get().RefreshPower();
        return true;
    }
    static public void SendCG_FeedPetExpItem_Cmd(FeedPetExpItemCmd _feedCmdData)
    {
        //强化 或 升星 宠物 统一走这个接口
        CG_FeedPetExpItem_Cmd msgCG = new CG_FeedPetExpItem_Cmd();
        GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        // Enhancing and star upgrades both send this one command, and the payload object is passed
        // as given.
        msgCG.data = _feedCmdData;
        Net.Get().Send(msgCG);
    }
}
