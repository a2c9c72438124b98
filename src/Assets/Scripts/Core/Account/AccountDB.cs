/*
 * Keeps one account's password in PlayerPrefs, keyed by account name; Read loads it only if it is
 * stored, and Write skips unnamed accounts.
 */
using UnityEngine;

//单个账户的数据, 按账户名存在PlayerPrefs里
public class AccountDB
{
	//登录数据
	public class LoginData
	{
		public string accountName = "";
		public string accountPwd = "";
	}

	public LoginData login = new LoginData();

	string GetKey(string field)
	{
		// E.g. account "bob" and field "accountPwd" give the key "AccountDB.bob.accountPwd".
		return "AccountDB." + login.accountName + "." + field;
	}

	//读取账户数据
	public void Read()
	{
		if (PlayerPrefs.HasKey(GetKey("accountPwd")))
		{
			login.accountPwd = PlayerPrefs.GetString(GetKey("accountPwd"));
		}
	}

	//保存账户数据
	public void Write()
	{
		if (string.IsNullOrEmpty(login.accountName))
		{
			return;
		}
		PlayerPrefs.SetString(GetKey("accountPwd"), login.accountPwd);
	}
};
