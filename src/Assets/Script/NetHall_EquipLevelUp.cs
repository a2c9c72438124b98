/*
 * Builds a level-up request naming a role and an equipment part, attaches the login auth data and
 * sends it.
 */
using NetIOLayer;
using UnityEngine;

public class NetHallEquipLevelUp
{
    static public void SendCG_LevelUpEquip_Cmd(int roleID, int equipPart)
    {
        CG_LevelUpEquip_Cmd msgCG = new CG_LevelUpEquip_Cmd();
        msgCG.data.role_id = roleID;
        msgCG.data.equip_part = equipPart;
        NetIOLayer.GateHelper.FetchLoginAuthData(out msgCG.user_id, out msgCG.auth_token);
        Net.Get().Send(msgCG);
    }
};
