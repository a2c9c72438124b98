/*
 * Sends shop requests to the server and applies its shop replies: the pulled list and single-unit
 * updates go into the shop data centre, and a purchase reply only reports a failing response code.
 * Every outgoing command carries the login user id and auth token.
 */
using IngameDebugConsole;
using NetIOLayer;

public class NetHallShopGoods
{
    public static void SendCG_PullShopList_Cmd()
    {
        CG_PullShopList_Cmd msg = new CG_PullShopList_Cmd();
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
    }

	// 服务器下发
	public static bool OnGC_NoticeShopList_Msg(GC_NoticeShopList_Msg msg)
	{
		SingletonObject<DataCenterShop>.Get().SetShopList(msg.data);
		return false;
	}

    public static bool OnGC_NoticeShopUnit_Msg(GC_NoticeShopUnit_Msg msg)
    {
		SingletonObject<DataCenterShop>.Get().SetGoodInfo(msg.data);
        return false;
    }

	public static void SendCG_BuyGoods_Cmd(int id, int count)
	{
		CG_BuyGoods_Cmd msg = new CG_BuyGoods_Cmd();
		msg.data.goods_id = id;
		msg.data.goods_num = count;
		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

    public static bool OnGC_BuyGoods_Msg(GC_BuyGoods_Msg msg)
    {
        if (msg.data.response_code != EResponseCode.Success)
        {
            Net.Get().ProcessErrorResponse(msg.data.response_code);
        }
        return false;
    }
}
