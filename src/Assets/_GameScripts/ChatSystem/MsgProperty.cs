/*
 * Flags combine bitwise: DisplayTimeStamp|AnchorRight is 3.
 */
namespace ChatSystem {
	// 聊天消息的显示属性，可组合
	[System.Flags]
	public enum MsgProperty
	{
		Default = 0,
		DisplayTimeStamp = 1,
		AnchorRight = 2,
		HightLight = 4,
		HideLevel = 8,
		AutoTimeStamp = 16,
	}
}
