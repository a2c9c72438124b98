/*
 * Picks which weapon the actor holds from named weapon layers with priorities. Each add or remove
 * finds the highest priority. If its name or priority differs from the held weapon's, that weapon
 * is loaded asynchronously and bound in place of the current one. Two shooter-state flags can be
 * changed only while a weapon is held.
 */
using System.Collections.Generic;

public class ActorCodeWeaponMgr : ActorCode
{
	private Weapon mCurWeapon;

	public Weapon curWeapon { get { return mCurWeapon; } }

	public ValueDelegate<bool> weaponStateDoubleCenter = new ValueDelegate<bool>();
	public ValueDelegate<bool> weaponStateSideShooter = new ValueDelegate<bool>();


	/// <summary>
	/// Maps a weapon name to its priority; there is one entry per name.
	/// </summary>
	private Dictionary<string, int> mWeaponLayers = new Dictionary<string, int>();

	private void HoldWeapon(Weapon weapon, string name, int priority)
	{
		if (mCurWeapon != null)
		{
			// The old weapon is unbound before the new one is bound to the actor.
			mCurWeapon.Unbind();
		}
		mCurWeapon = weapon;
		if (mCurWeapon != null)
		{
			mCurWeapon.Bind(actor, name, priority);
		}
	}

	private void HoldWeapon(string name, int priority)
	{
		// 加载武器
		ResLoader.LoadFromAllAsync<Weapon>("WeaponPublic", name, delegate (Weapon weapon)
		{
			// Binding happens inside the load callback, so the previous weapon stays held until
			// that callback runs.
			HoldWeapon(weapon, name, priority);
		});
	}

	/// <summary>添加武器  子类型-技能类型</summary>
	public void AddWeapon(string name, int priority)
	{
		mWeaponLayers[name] = priority;
		UpdateWeapon();
	}

	/// <summary>移除武器子类型</summary>
	public void RemoveWeapon(string name)
	{
		if (mWeaponLayers.ContainsKey(name))
		{
			mWeaponLayers.Remove(name);
		}
		UpdateWeapon();
	}

	/// <summary>更新武器
	/// 1.更新优先级数组中最大的index  比较规则Item:谁优先级数字大用谁
	/// 2.如果最大优先级与当前武器的优先级不一样且与当前武器的名称不一样则换武器
	/// </summary>
	private void UpdateWeapon()
	{
		string maxWeaponLayerName = "";
		// Starting at -1 lets any priority of 0 or more win. Ties don't replace the winner, so
		// with {a:1, b:3, c:3} whichever 3 is enumerated first is kept.
		int maxWeaponLayer = -1;
		foreach (KeyValuePair<string, int> item in mWeaponLayers)
		{
			if (item.Value > maxWeaponLayer)
			{
				maxWeaponLayerName = item.Key;
				maxWeaponLayer = item.Value;
			}
		}
		// When the table is empty the search yields an empty name and priority -1, and those are
		// passed on as they are.
		if (curWeapon != null && curWeapon.name == maxWeaponLayerName && curWeapon.priority == maxWeaponLayer)
		{
			return;
		}
		HoldWeapon(maxWeaponLayerName, maxWeaponLayer);
	}

	public void SetWeaponDoubleCenterShooter(bool f)
	{
		// The flag changes only while a weapon is held; otherwise the call is ignored.
		if (curWeapon != null)
		{
			weaponStateDoubleCenter.value = f;
		}
	}

	public void SetWeaponSideShooter(bool f)
	{
		if (curWeapon != null)
		{
			weaponStateSideShooter.value = f;
		}
	}
}
