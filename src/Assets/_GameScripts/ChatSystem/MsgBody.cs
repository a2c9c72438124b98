/*
 * Holds one chat message for display. The constructor stores the sender's name, level and avatar
 * id, the message text and a MsgProperty flag set. The timestamp is stored as a double produced by
 * DateTimeToUtcSeconds. The boolean properties each test one flag through HasProperty. TimePattern
 * and CustomData are public fields that can be set after construction, and ToString returns the
 * Id.
 */
using System;
using XLua;
using ChatSystem.Utils;

namespace ChatSystem {
	[LuaCallCSharp(GenFlag.No)]
	public class MsgBody 
	{
		public MsgBody(string id, string playerName, string body, int level,
			int avatarId, DateTime timeStamp, MsgProperty prop)
		{
			Properties = prop;
			Id = id;
			Body = body;
			AvatarId = avatarId;
			TimeStamp = timeStamp.DateTimeToUtcSeconds();
			PlayerName = playerName;
			PlayerLevel = level;
		}

		/// <summary>
		/// True only when every bit of p is also set in Properties, so a combined mask needs all of
		/// its bits; a zero p always passes.
		/// </summary>
		private bool HasProperty(MsgProperty p)
		{
			return (p & Properties) == p;
		}
		public MsgProperty Properties { get; private set; }

		public bool IsRight { get { return HasProperty(MsgProperty.AnchorRight); } }
		public bool DisplayTimeStamp { get { return HasProperty(MsgProperty.DisplayTimeStamp); } }
		public bool HightLight { get { return HasProperty(MsgProperty.HightLight); } }
		public bool HideLevel { get { return HasProperty(MsgProperty.HideLevel); } }
		public bool AutoTimeStamp { get { return HasProperty(MsgProperty.AutoTimeStamp); } }

		// 标志字符串，取随机值，加以区分
		public string Id { get; private set; }


		// 聊天主体内容
		public string Body { get; private set; }

		// 头像ID 现在用于显示 玩家头像
		public int AvatarId { get; private set; }

		/// <summary>
		/// VerScrollItem turns this value back into a DateTime with UtcSecondsToDateTime.
		/// </summary>
		public double TimeStamp { get; private set; }

		// 用于patten值无效时 标记功能
		public string TimePattern;

		// 头像名字
		public string PlayerName { get; private set; }

		// 玩家级别
		public int PlayerLevel { get; private set; }

		// 自定义数据
		public object CustomData;

		public override string ToString()
		{
			return Id;
		}
	}

}
