namespace GameDataStruct
{
	// 渠道功能(录屏、分享视频、广告)的状态; 代码只把它当类型使用
	public enum EState
	{
	}
}
