/*
 * Static front end that hands window and message requests to the UI singleton, which it fetches
 * with SingletonObject<UI>.Get() on each call and never stores. Most methods await an async window
 * lookup, fill the window with data if one came back, then show it. The async void methods cannot
 * be awaited by callers, so their errors and completion are not visible to them. The battle result
 * windows clear their old content before new data goes in.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

using NetIOLayer;

public class UIInterface
{
	// 显示一个窗口
	public static async Task<UIWindow> ShowWindow(EWindow window)
	{
		return await SingletonObject<UI>.Get().ShowWindowAsync(window);
	}
	// 显示一个窗口，返回窗口类型
	public static async Task< T > ShowWindow< T >() where T : UIWindow
	{
		return await SingletonObject<UI>.Get().ShowWindowAsync<T>();
	}
	// 隐藏一个窗口
	public static void HideWindow(EWindow window)
	{
		SingletonObject<UI>.Get().HideWindow(window);
	}
	// 获取（初始化过的）一个窗口实例
	public static async Task<UIWindow> GetWindow(EWindow window)
	{
		return await SingletonObject<UI>.Get().GetWindowAsync(window);
	}

	// 设置Battle窗口可见
	public static void SetBattleWindowsVisible(bool f)
	{
		SingletonObject<UI>.Get().SetBattleWindowsVisible(f);
	}

	/// <summary>
	/// Shows the level-up window and passes in the previous stats, so the window can set them
	/// against curData; if no window comes back, nothing happens.
	/// </summary>
	public static async void ShowPlayerLevelUpProperties(DataHero curData, int prevLevel, int prevHP, int prevAtk, int prevDef, int prevCrit, int prevDodge)
	{
		UIBattlePlayerLevelUpWindow window = await SingletonObject<UI>.Get().ShowWindowAsync<UIBattlePlayerLevelUpWindow>();
		if (window != null) {
			window.ShowPlayerProperties(curData, prevLevel, prevHP, prevAtk, prevDef, prevCrit, prevDodge);
		}
	}

	public static void SetMainPlayerHeroInfo(ConfigActor actorInfo)
	{
		// This is the only method here that checks the singleton for null before using it.
		if (SingletonObject<UI>.Get() == null) {
			return;
		}

		// FindWindow is a synchronous lookup, unlike the awaited fetches elsewhere, so this method
		// updates the window only when FindWindow returns one.
		UIWindow window = SingletonObject<UI>.Get().FindWindow( EWindow.UIMainPlayerWindow );

		if ( window != null ) {
			// The target method is named by a string, so renaming it on the window side gives no
			// compile error here.
			window.CallFunc("SetHeroInfo", actorInfo);
		}
	}

	/// <summary>
	/// Returns true when a window was obtained and false otherwise. A window that is already
	/// visible only gets a new target number, so its running display continues; a hidden one is
	/// shown and given both start and end values.
	/// </summary>
	public static async Task< bool > ShowPowerIncWindow(int prev, int cur) {
		UIPowerIncWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIPowerIncWindow>();
		if (window != null) {
			if ( window.IsVisible() ) {
				window.SetToNumber(cur);
			} else {
				window.Show();
				window.SetProperty(prev, cur);
			}
			return true;
		}
		return false;
	}	
	public static async void UIBattleLevelProgressWindowSync() {
		UIBattleLevelProgressWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleLevelProgressWindow>();
		if (window != null) {
			window.Sync();

		}
	}

	public static async void ShowUIBattleHighWaveWindow(bool f) {
		UIBattleHighWaveWindow window = await SingletonObject< UI >.Get().GetWindowAsync<UIBattleHighWaveWindow>();
		if (window != null) {
			window.ShowHighWave(f);
			window.Show();
		}
	}
	
	public static async Task<bool> UIMultiPlayerInfoWindow_AddPlayer(
		Actor actor,
		int avatarID
	) {
		UIWindow window = await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIMultiPlayerInfoWindow);
		if (window != null) {
			window.CallFunc(
				"AddPlayer",
				actor,
				avatarID
			);
		}
		// Returns true even when no window was returned.
		return true;
	}

	public static async void ShowUIBattleSelectBuffWindow(
		List<int> data
	) {
		UIBattleSelectBuffWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleSelectBuffWindow>();
		if (window != null) {
			// The window is cleared first so buffs from an earlier selection don't pile up.
			window.Clear();

			const float StartTime = 0.5f;
			int i = 0;
			foreach (var buff_id in data) {
				// Buff i starts at 0.5 + i * 0.5 seconds, so three buffs appear at 0.5, 1.0 and
				// 1.5 seconds.
				window.AddBuff( buff_id, StartTime + i * 0.5f );
				i++;
			}
			
			window.Show();
		}
	}

	public static async void UIBattleWindow_Sync() {
		UIBattleWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleWindow>();
		if ( window != null ) {
			window.Sync();
		}
	}

	// 弹出战斗成功的界面
	public static async void ShowUIBattleFinalSuccessWindow(
		List<IntKeyValuePair> buff_list, 
		List<IntKeyValuePair> monster_drop, 
		List<IntKeyValuePair> levle_reward, 
		// 战斗不结束的话，玩家剩余的购买复活时间 
		int buy_relive_left_seconds, 
		int buy_relive_index,
		// 多人模式下的贡献值
		List< ActorContributeValue > contribute_list, 
		bool isSave
	) {
		UIBattleFinalSuccessWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleFinalSuccessWindow>();
		if ( window != null ) {
			window.ClearContent();

			// A non-empty contribution list picks the multiplayer layout; an empty one picks
			// single player.
			if (contribute_list.Count > 0) {
				// 多人模式
				window.SetMultiPlayer(true);
				UIBattleFinalContentTeam contentTeam = window.contentTeam;
				if ( contentTeam != null ) {
					window.contentTeam = contentTeam;
					// The total is summed before any row is added, so each row gets its own value
					// plus the shared total. For example, values 30 and 10 both receive 40.
					float total = 0f;
					foreach (var pair in contribute_list) {
						total += pair.contribute_value;
					}
					foreach (var pair in contribute_list) {
						contentTeam.AddItem(
							pair.user_id,
							pair.nick_name, 
							pair.contribute_value,
							total
						);
					}
				}
			} else {
				window.SetMultiPlayer(false);
			}
		
			UIBattleFinalContentSuccess content = window.contentSuccess;
			
			if ( content != null ) {
				content.ClearBuff();
				content.tableItem.Clear();
				content.tableLevelItem.Clear();

				foreach (var pair in buff_list) {
					// The success window passes each buff value plus one, while the failed window
					// passes buff values unchanged.
					content.AddBuff(pair.key, pair.value + 1);
				}
				
				foreach (var pair in levle_reward) {
					content.AddLevelItem( pair.key, pair.value );
				}
				
				foreach (var pair in monster_drop) {
					content.AddItem( pair.key, pair.value );
				}
			}

			// The front countdown reads FinalRewardUIWaitingSeconds from the world parameters and
			// passes 30 as the fallback argument.
			window.front.SetProperty(
				SingletonObject<Config>.Get().world_param.GetParamValue(
					"FinalRewardUIWaitingSeconds",
					30
				)
			);
			
			window.SetProperty(isSave);

			window.Show();
		}
	}

	// 弹出战斗失败的界面
	public static async void ShowUIBattleFinalFailedWindow(
		List<IntKeyValuePair> buff_list, 
		List<IntKeyValuePair> monster_drop, 
		// 战斗不结束的话，玩家剩余的购买复活时间
		int buy_relive_left_seconds, 
		int buy_relive_index,
		int free_reAliveTimes,
		// 多人模式下的贡献值
		List< ActorContributeValue >  contribute_list,
		List < HurtSourceUnit > hurt_source_units,
		bool isRunOutOftime
	) {
		// 保险起见
		SingletonObject<UI>.Get().RemoveWindow<UIBattleFinalFailedWindow>();

		// RemoveWindow runs just before this fetch, so any earlier failed-window instance is
		// dropped instead of being refilled.
		UIBattleFinalFailedWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleFinalFailedWindow>();
		if (window != null) {
			
			UIBattleFinalContentFailed content = window.content;
			if ( content != null ) {
				
				content.ClearBuff();
				content.tableItem.Clear();

				foreach (var pair in buff_list) {
					content.AddBuff(pair.key, pair.value);
				}

				foreach (var pair in monster_drop) {
					content.AddItem(pair.key, pair.value);
				}
			}
			// The front part receives the revive purchase countdown and index, the free revive
			// count, the damage sources and the timeout flag.
			window.front.SetProperty(
				buy_relive_left_seconds, 
				buy_relive_index,
				free_reAliveTimes,
				hurt_source_units,
				isRunOutOftime
			);
			window.Show();
		}
	}

	/// <summary>
	/// The message helpers from here down pass their arguments straight to the UI singleton.
	/// </summary>
	public static void ShowMsg(string msg, float duration, Color c)
	{
		SingletonObject<UI>.Get().ShowMsg(msg, duration, c);
	}

	public static void ShowMsg(string msg, float duration)
	{
		SingletonObject<UI>.Get().ShowMsg(msg, duration);
	}

	public static void ShowMsgSuccess(string msg)
	{
		SingletonObject<UI>.Get().ShowMsgSuccess(msg);
	}

	public static void ShowMsgNormal(string msg)
	{
		SingletonObject<UI>.Get().ShowMsgNormal(msg);
	}

	public static void ShowMsgError(string msg)
	{
		SingletonObject<UI>.Get().ShowMsgError(msg);
    }

	public static void ShowMsgCode(EReturnCode code)
	{
		SingletonObject<UI>.Get().ShowMsgCode(code);
    }
	
};
