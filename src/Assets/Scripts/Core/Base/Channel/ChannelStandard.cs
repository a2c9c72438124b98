/// <summary>
/// Handles login for the standard channel. It makes the user the current account, stores the name
/// and password in that account's login record, then starts the gate login through DoLogin.
/// </summary>
public class ChannelStandard : ChannelBase
{
    public override void Init()
    {
        base.Init();
    }

    public override void OnLogin(string user, string pwd)
    {
        base.OnLogin(user, pwd);
        SingletonObject<AccountDBMgr>.Get().SetCurAccount(user);
        SingletonObject<AccountDBMgr>.Get().curAccountDB.login.accountName = user;
        SingletonObject<AccountDBMgr>.Get().curAccountDB.login.accountPwd = pwd;

        DoLogin(user, pwd);
    }

    public override void Pay()
    {
        base.Pay();
    }
}
