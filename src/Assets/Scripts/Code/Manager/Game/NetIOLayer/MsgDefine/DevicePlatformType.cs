/*
 * Device platform codes; 0 marks an invalid or unset platform.
 */
namespace NetIOLayer
{
    // 设备平台
    public enum DevicePlatformType
    {
        Invalid = 0,
        Android = 1,
        IOS = 2,
        PC = 3,
    }
}
