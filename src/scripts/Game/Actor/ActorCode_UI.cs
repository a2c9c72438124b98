/*
 * Links one actor to its UI pieces and forwards events to them. These are the HP, experience and
 * level callbacks, the boss HP bar and info window, the team entry, and a minimap point. They also
 * include the head and HP-bar buff panels, a head bar for popups and messages, the pet window and
 * skill-bar cooldowns. Most pieces are created by a Load or Set call and released by a matching
 * Destroy call. While a piece is absent, the methods that forward to it do nothing. Window lookups
 * go through the UI singleton and are skipped when that window isn't found.
 */
using UnityEngine;

public class ActorCodeUI : ActorCode
{
	private LuaBehaviour mUITeam;
	private UIBattleMiniMapPoint mUIMiniMapPoint;
	private UIBuffListPanel mUIHeadBuffPanel;
	private UIBuffListPanel mUIHPBuffPanel;
	private UIActorHeadBar uiHeadBar;
	private LuaBehaviour mUIPetLua;

	public void OnSelfCreated()
	{
		UIBattleWindow uiWin = SingletonObject<UI>.Get().FindWindow<UIBattleWindow>();
		if (uiWin != null)
		{
			actor.curHP.AddCB(uiWin.OnSelfHPChanged);
			// Each value is assigned to itself right after its callback is added, so the setter
			// can pass the current value to the new callback.
			actor.curHP.value = actor.curHP.value;
			actor.maxHP.AddCB(uiWin.OnSelfHPChanged);
			actor.maxHP.value = actor.maxHP.value;
			actor.exp.AddCB(uiWin.OnSelfExpChanged);
			actor.exp.value = actor.exp.value;
			actor.property.level.AddCB(uiWin.OnSelfLevelChanged);
			actor.property.level.value = actor.property.level.value;
		}
	}

	public void ShowBossHPBar()
	{
		var win = SingletonObject<UI>.Get().FindWindow<UIBattleWindow>();
		if (win != null)
		{
			// The first actor to show the bar becomes its boss; later callers only make the bar
			// visible again with that same boss.
			if (win.bossHPBar.GetBossActor() == null)
			{
				win.bossHPBar.SetProperty(actor);
			}
			win.bossHPBar.gameObject.SetActive(true);
		}
	}

	public void SetTeamUI(LuaBehaviour item)
	{
		mUITeam = item;
	}

	public void DestroyUITeam()
	{
		if (mUITeam != null)
		{
			UIWindow multiplayer = SingletonObject<UI>.Get().FindWindow(EWindow.UIMultiPlayerInfoWindow);
			if (multiplayer != null)
			{
				// The multiplayer window's script removes this actor's entry. The reference here
				// is cleared even when that window isn't found.
				multiplayer.CallFunc("RemovePlayer", actor);
			}
			mUITeam = null;
		}
	}

	public void SetUIMiniMapPointVisible(bool f)
	{
		if (mUIMiniMapPoint != null)
		{
			mUIMiniMapPoint.gameObject.SetActive(f);
		}
	}

	public async void LoadUIMiniMapPoint()
	{
		if (actor.actorInfo.isMinimapVisible)
		{
			UIBattleMiniMapWindow window = SingletonObject<UI>.Get().FindWindow<UIBattleMiniMapWindow>();
			if (window != null)
			{
				// Until CreatePoint completes the field stays null, so the visibility and destroy
				// calls do nothing in the meantime.
				mUIMiniMapPoint = await window.CreatePoint(actor);
			}
		}
	}

	public void DestroyUIMiniMapPoint()
	{
		if (mUIMiniMapPoint != null)
		{
			ResLoader.DestroyObject(mUIMiniMapPoint.gameObject);
			mUIMiniMapPoint = null;
		}
	}

	public void SetHeadBuffListUI()
	{
		UIBattleWindow win = SingletonObject<UI>.Get().FindWindow<UIBattleWindow>();
		if (win != null)
		{
			win.Sync();
			mUIHeadBuffPanel = win.buffListPanel;
		}
	}

	public void SetHeadBuffListUI(UIBuffListPanel buffList)
	{
		mUIHeadBuffPanel = buffList;
	}

	public void SetHPBuffListUI(UIBuffListPanel buffList)
	{
		mUIHPBuffPanel = buffList;
	}

	public void CreateBuffUI(Buff buff)
	{
		ConfigBuff config = buff.info;
		// A buff shows only in the panel that matches its slot. Buffs in other slots, or whose
		// panel isn't set, get no UI.
		if (config.buffSlot == EBuffSlot.HeadSlot0 && mUIHeadBuffPanel != null)
		{
			mUIHeadBuffPanel.CreateBuff(actor, buff);
		}
		else if (config.buffSlot == EBuffSlot.HPBar && mUIHPBuffPanel != null)
		{
			mUIHPBuffPanel.CreateBuff(actor, buff);
		}
	}

	public void DestroyBuffUI(Buff buff)
	{
		// Destroy and restart go to both panels without checking the buff's slot.
		if (mUIHeadBuffPanel != null)
		{
			mUIHeadBuffPanel.DestroyBuff(buff);
		}
		if (mUIHPBuffPanel != null)
		{
			mUIHPBuffPanel.DestroyBuff(buff);
		}
	}

	public void RestartBuff(Buff buff)
	{
		if (mUIHeadBuffPanel != null)
		{
			mUIHeadBuffPanel.RestartBuff(actor, buff);
		}
		if (mUIHPBuffPanel != null)
		{
			mUIHPBuffPanel.RestartBuff(actor, buff);
		}
	}

	public void LoadUIHeadBar()
	{
		if (actor.actorInfo.isHeadBarVisible)
		{
			var win = SingletonObject<UI>.Get().FindWindow<UIHeadBarWindow>();
			// The null check stops a second head bar, and a second pair of HP callbacks, if
			// loading runs twice.
			if (win != null && uiHeadBar == null)
			{
				uiHeadBar = win.CreateHeadBar(actor);
				actor.curHP.AddCB(uiHeadBar.OnHPChanged);
				actor.maxHP.AddCB(uiHeadBar.OnHPChanged);
			}
		}
	}

	public void DestroyUIHeadBar()
	{
		if (uiHeadBar != null)
		{
			// The callbacks are removed before the object is destroyed, so later HP changes no
			// longer reach it.
			actor.curHP.RemoveCB(uiHeadBar.OnHPChanged);
			actor.maxHP.RemoveCB(uiHeadBar.OnHPChanged);
			ResLoader.DestroyObject(uiHeadBar.gameObject);
			uiHeadBar = null;
		}
	}

	public void SetHeadBarVisible(bool f)
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.gameObject.SetActive(f);
		}
	}

	public void SetAlertMsg(string msg)
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.SetMsg("警戒", Color.red);
		}
	}

	public void ClearAlertMsg()
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ClearMsg();
		}
	}

	public void ShowCritical(int number)
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowCritical(number);
		}
	}

	public void ShowMiss()
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowMiss();
		}
	}

	public void ShowImmunity()
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowImmunity();
		}
	}

	public void ShowKill()
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowKill();
		}
	}

	public void ShowAbsorb()
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowAbsorb();
		}
	}

	public void ShowDamage(int number)
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowDamage(number);
		}
	}
	
	public void ShowGreen(int number)
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.ShowGreen(number);
		}
	}

	public void LoadBuffIcon(int buffID)
	{
		if (uiHeadBar != null)
		{
			uiHeadBar.LoadBuffIcon(buffID);
		}
	}

	public async void LoadUIPet()
	{
		// Only the player's own actor that currently has a pet gets the pet window.
		if (!actor.isSelf || actor.curPet.value == null)
		{
			return;
		}
		UIWindow win = await SingletonObject<UI>.Get().ShowWindowAsync(EWindow.UIBattlePetInfoWindow);
		if (win != null)
		{
			mUIPetLua = win.gameObject.GetLuaBehaviour("UIBattlePetInfoWindow");
			if (mUIPetLua != null)
			{
				// The Lua callback is registered by function name on the window's script.
				actor.curPet.AddLuaCB(mUIPetLua, "OnBattlePetChanged");
			}
		}
	}

	public void DestroyUIPet()
	{
		if (!actor.isSelf || actor.curPet.value == null)
		{
			return;
		}
		if (mUIPetLua != null)
		{
			mUIPetLua.CallFunc("Hide");
			actor.curPet.RemoveLuaCB(mUIPetLua, "OnBattlePetChanged");
			mUIPetLua = null;
		}
	}

	public void SelfEnterCD(EActorSkill index, float cd)
	{
		if (!actor.isSelf)
		{
			return;
		}

		UIBattleSkillBarWindow win = SingletonObject<UI>.Get().FindWindow<UIBattleSkillBarWindow>();
		if (win != null)
		{
			win.EnterCD(index, cd, cd);
		}
	}

	public async void ShowBossInfoWindow()
	{
		// The window is filled with this actor's info before Show is called.
		var window = await SingletonObject<UI>.Get().GetWindowAsync<UIBattleBossInfoWindow>();
		if(window != null)
		{
			window.SetProperty(actor.actorInfo);
			window.Show();
		}
	}

	public void HideBossInfoWindow()
	{
		UIInterface.HideWindow(EWindow.UIBattleBossInfoWindow);
	}
}
