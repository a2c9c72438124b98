// 应用名（Util.GetSignStr 拼进签名串）
public enum EAppName
{
}
