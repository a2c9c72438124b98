/*
 * Keeps one account's login fields in memory and, on Write, deletes any password kept in
 * PlayerPrefs under that account's key.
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
		// For account "demo" and field "accountPwd" this gives "AccountDB.demo.accountPwd", so
		// accountName must be set before use.
		return "AccountDB." + login.accountName + "." + field;
	}

	//读取账户数据 (密码不存本地, 只在本次运行中记住)
	public void Read()
	{
	}

	//保存账户数据: 密码不写入PlayerPrefs, 删掉旧版本存下的密码
	public void Write()
	{
		// With no name the key would be shared across accounts, so nothing is deleted.
		if (string.IsNullOrEmpty(login.accountName))
		{
			return;
		}
		PlayerPrefs.DeleteKey(GetKey("accountPwd"));
	}
};
