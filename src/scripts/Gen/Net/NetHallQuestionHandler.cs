/*
 * Pulls the public bitset and, when the server's notice arrives, shows or hides the survey button
 * on the main window.
 */
using IngameDebugConsole;
using NetIOLayer;

public class NetHallQuestion
{
	public static void SendCG_PullPublicBitset_Cmd()
	{
		CG_PullPublicBitset_Cmd msg = new CG_PullPublicBitset_Cmd();

		GateHelper.FetchLoginAuthData(out msg.user_id, out msg.auth_token);
		Net.Get().Send(msg);
	}

	// 服务器下发
	public static bool OnGC_NoticePublicBitset_Msg(GC_NoticePublicBitset_Msg msg)
	{		
		// The notice's contents are not read here; the choice comes from the player data centre,
		// and nothing happens unless the main window exists. A finished survey also hides the
		// question window if it is open.
		UIWindow win = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainWindow);
		if (win != null)
		{
			bool questionFlag = SingletonObject<DataCenterPlayerInfo>.Get().IsDoneSurvey();
			if (!questionFlag)
			{
				bool questionActive = SingletonObject<DataCenterPlayerInfo>.Get().IsQuestionOpened();
				if (questionActive)
				{
					win.CallFunc("ActiveQuestionBtn");
				}
			}
			else
			{
				win.CallFunc("HideQuestionBtn");
				UIWindow questionWin = SingletonObject<UI>.Get().FindWindow(EWindow.UIMainQuestionWindow);
				if (questionWin != null)
				{
					questionWin.Hide();
				}
			}
		}
		return true;
	}
}
