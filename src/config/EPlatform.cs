// 客户端设置的设备平台（ConfigClientSetting.device，按名字解析）
public enum EPlatform
{
    /// <summary>
    /// Implicit values: all is 0, android 1, ios 2.
    /// </summary>
    all,
    android,
    ios,
}
