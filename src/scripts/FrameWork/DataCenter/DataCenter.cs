/*
 * Runs global client data steps at lifecycle points. Main startup loads settings and resets team
 * status, battle startup reloads settings only, and Clear empties item data.
 */
using System.Collections.Generic;

//客户端全局数据中心，管理全局的数据
[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class DataCenter : SingletonObject<DataCenter>
{
    public static List<DataLog> logList = new List<DataLog>();
    //主游戏逻辑初始化
    public void OnMainInited()
    {
        SingletonObject<DataCenterSetting>.Get().Load();
        SingletonObject<DataCenterTeam>.Get().ResetTeamStatus();
    }

    //进入战斗场景初始化
    public void OnBattleInited()
    {
        SingletonObject<DataCenterSetting>.Get().Load();
    }
	
	public void Clear()
	{
		DataCenterItem.Get().Clear();
	}
}
