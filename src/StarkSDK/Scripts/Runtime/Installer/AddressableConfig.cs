// Addressables 资源的 CDN 根地址（UIInstaller 启动时设置）
public static class AddressableConfig
{
	/// <summary>
	/// Null until assigned; anything reading it earlier gets null.
	/// </summary>
	public static string CdnRootUrl;
}
