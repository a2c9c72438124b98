/// <summary>
/// Forwards ad SDK calls to the Android side by method name through Util.CallAndroid.
/// Initialisation passes a fixed numeric argument, the client version, two true flags and a flag
/// that is true for non-release builds. The class also sends account register, login and payment
/// reports and looks up an adsense id and APK URL. GetBokeAdsenseApkUrl returns nothing to its
/// caller.
/// </summary>
public class BokeAdAgent
{
    public void InitBokeAD()
    {
        Util.CallAndroid("initBokeAdSDK", new object[] { 22, Util.GetVersion(), true, true, !Constant.clientSetting.isRelease });
    }

    public void ReportAccountRegister(int accountId)
    {
        UnityEngine.Debug.Log("ReportAccountRegister:" + string.Format("{0}", accountId));
        Util.CallAndroid("reportAccountRegister", new object[] { accountId });
    }

    public void ReportAccountLogin(int accountId)
    {
        UnityEngine.Debug.Log("ReportAccountLogin:" + string.Format("{0}", accountId));
        Util.CallAndroid("reportAccountLogin", new object[] { accountId });
    }

    public void ReportAccountInfull(int accountId, int infullType, int amount, string orderNo)
    {
        Util.CallAndroid("reportAccountInfull", new object[] { accountId, infullType,amount,orderNo });
    }

    public void GetBokeAdsenseApkUrl()
    {
        Util.CallAndroid("getBokeAdsenseApkUrl");
    }

    public int GetBokeAdsenseId()
    {
        int id = Util.CallAndroid<int>("getBokeAdsenseId");
        UnityEngine.Debug.Log("getBokeAdsenseId:" + id);

        return id;
    }
}
