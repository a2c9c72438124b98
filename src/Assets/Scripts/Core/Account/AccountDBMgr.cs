/*
 * Singleton that restores the known accounts from PlayerPrefs on Awake, tracks the selected
 * account, and saves the names, the selection and each account's data on login success and on
 * destroy. The name list is one semicolon-terminated string read back through StringList, skipping
 * empty entries. Each listed account's Read runs before the saved selection is applied.
 */
using UnityEngine;
using System.Collections.Generic;
using NetIOLayer;

//账户数据库
public class AccountDBMgr : SingletonObject<AccountDBMgr>
{
	// 当前账户db
	public AccountDB curAccountDB;

	protected override void Awake()
	{
		base.Awake();

		// Sets a blank current account first, so curAccountDB is non-null even when nothing was
		// saved; Save dereferences it.
		SetCurAccount("");

		//恢复账户列表
		if (PlayerPrefs.HasKey("AccountNameList"))
		{
			StringList account_name_list = new StringList();
			account_name_list.Parse(PlayerPrefs.GetString("AccountNameList"));
			foreach (var name in account_name_list.variables)
			{
				if (!string.IsNullOrEmpty(name.strValue))
				{
					AccountDB newAccount = new AccountDB();
					newAccount.login.accountName = name.strValue;
					mAccountDBList[newAccount.login.accountName] = newAccount;
				}
			}

			//恢复每个账户数据
			foreach (var kv in mAccountDBList)
			{
				kv.Value.Read();
			}

			//恢复当前账户
			if (PlayerPrefs.HasKey("SelectedAccountName"))
			{
				string selectedAccountName = PlayerPrefs.GetString("SelectedAccountName");
				SetCurAccount(selectedAccountName);
			}
		}
	}

	protected override void OnDestroy()
	{
		Save();

		base.OnDestroy();
	}

	//////////////////////////////////////////////////////

	public void SetCurAccount(string name)
	{
		// An unknown name gets a fresh AccountDB that joins the list only in OnLoginSuccess.
		if (mAccountDBList.ContainsKey(name))
		{
			curAccountDB = mAccountDBList[name];
		}
		else
		{
			curAccountDB = new AccountDB();
			curAccountDB.login.accountName = name;
		}
	}

	public void OnLoginSuccess()
	{
		if (curAccountDB != null && !string.IsNullOrEmpty(curAccountDB.login.accountName))
		{
			mAccountDBList[curAccountDB.login.accountName] = curAccountDB;
		}

		Save();
	}

	public void Save()
	{
		//保存账户名列表
		string account_name_list = "";
		foreach (var kv in mAccountDBList)
		{
			// E.g. accounts "a" and "b" give "a;b;", in dictionary enumeration order.
			account_name_list += kv.Value.login.accountName + ";";
		}

		PlayerPrefs.SetString("AccountNameList", account_name_list);
		PlayerPrefs.SetString("SelectedAccountName", curAccountDB.login.accountName);

		//保存每个账户数据
		foreach (var kv in mAccountDBList)
		{
			kv.Value.Write();
		}
	}

	public List<string> GetAccountList()
	{
		List<string> list = new List<string>();
		foreach (var kv in mAccountDBList)
		{
			list.Add(kv.Key);
		}

		return list;
	}

	//账户列表
	Dictionary<string, AccountDB> mAccountDBList = new Dictionary<string, AccountDB>();
};
