/*
 * Drives one row of a vertical chat scroll list built on NGUI. Awake adds a UIWidget, a
 * BoxCollider and a UIDragScrollView. Each child label or sprite is found by hierarchy path the
 * first time its lazy property is read. SetMsg fills the row from a MsgBody (icon, level, name,
 * bubble tint, timestamp), then lays out the text, mirroring the row for right-anchored messages
 * and fitting the bubble and collider around the text. CalcItemSize measures the row's widget
 * bounds and caches the result until SetMsg or ResetItem clears the cache. Clicks are forwarded to
 * ScrollPanel, and ResetItem hides the row and clears the back-references held by its UpItem and
 * DownItem neighbours.
 */
using System;
using UnityEngine;
using XLua;
using ChatSystem.Utils;

namespace ChatSystem
{
	[LuaCallCSharp(GenFlag.No)]
	public class VerScrollItem : MonoBehaviour
	{
		// 引用
		[HideInInspector]
		public VerScrollItem UpItem;

		[HideInInspector]
		public VerScrollItem DownItem;

		[HideInInspector]
		public VerScrollPanel ScrollPanel;
		public int MsgIndex;

		//常量
		public const float LINE_SPACING = 20;		// 文本行间距
		public const int MAX_LINE_COUNT = 10;		// 最大行数

		public const float LEFT_EDGE_DIS = 94;      // 主文本左边沿和 scroll面板左沿的 距离

		/// <summary>
		/// SetTextAndAnchor adds these two offsets to the text box to get the bubble size, so the
		/// bubble is 40 wider and 20 taller than the text.
		/// </summary>
		public const float TEXT_BOX_OFFSET_X = 40;
		public const float TEXT_BOX_OFFSET_Y = LINE_SPACING;

		private UIWidget m_widget;
		private BoxCollider m_textCollider;

		// 用于响应拖拽，公开出去，给 VerScrollPanel响应委托而已。。
		[HideInInspector]
		public UIDragScrollView DragView;

		/// <summary>
		/// Returns null when either message is missing, when both are the same instance, or when
		/// the held message lacks DisplayTimeStamp or AutoTimeStamp. Otherwise it returns the other
		/// message's time minus this one's, which is positive when the other message is later.
		/// </summary>
		private TimeSpan? CheckTimeSpan(MsgBody other)
		{
			if (other == null || MaintainedMsg == null)
				return null;

			if (other == MaintainedMsg)
				return null;

			var self = MaintainedMsg;

			if (!self.DisplayTimeStamp)
				return null;

			// 需要另外显示
			if (!self.AutoTimeStamp)
				return null;

			var otherTime = other.TimeStamp.UtcSecondsToDateTime();
			var selfTime = self.TimeStamp.UtcSecondsToDateTime();

			return otherTime - selfTime;
		}

		// 调整layer
		public void SetDepth(int depth)
		{
			if (m_widget != null)
				m_widget.depth = depth;
		}

		#region 关键组件引用
		// child 组件引用。。。

		private UILabel m_timeStampLabel;
		/// <summary>
		/// Each lazy accessor calls its Add* method on every read; that method only searches the
		/// hierarchy while its cached field is still null.
		/// </summary>
		private UILabel TimeStampLabel
		{
			get
			{
				AddTimeStampLabel();
				return m_timeStampLabel;
			}
		}


		private UILabel m_playerNameLabel;
		private UILabel PlayerNameLabel
		{
			get
			{
				AddPlayNameLabel();
				return m_playerNameLabel;
			}
		}

		private UILabel m_playerLevelLabel;
		private UILabel PlayerLevelLabel
		{
			get
			{
				AddPlayerLevelLabel();
				return m_playerLevelLabel;
			}
		}

		private UIIcon m_playerIcon;
		private UIIcon PlayerIcon
		{
			get
			{
				AddIcon();
				return m_playerIcon;
			}
		}


		private void AddTimeStampLabel()
		{
			if (m_timeStampLabel == null)
			{
				// The prefab must contain TimeStamp/Label. Otherwise Find returns null and the
				// GetComponent call throws.
				m_timeStampLabel = transform.Find("TimeStamp/Label").
					GetComponent<UILabel>();

				m_timeStampLabel.alignment = NGUIText.Alignment.Center;
				m_timeStampLabel.overflowMethod = UILabel.Overflow.ResizeFreely;


				// DisplayTimeStamp restores this position before moving the stamp. It is captured
				// only on the first lookup, while the stamp's parent still sits at its prefab
				// position.
				m_timeStampLabelOrigin = m_timeStampLabel.transform.parent.localPosition;
			}
		}

		private Vector3 m_timeStampLabelOrigin = Vector3.zero;

		private void AddPlayNameLabel()
		{
			if (m_playerNameLabel == null)
			{
				m_playerNameLabel = transform.Find("Player_Name/Label").
					GetComponent<UILabel>();
			}
		}

		private void AddPlayerLevelLabel()
		{
			if (m_playerLevelLabel == null)
			{
				m_playerLevelLabel = transform.Find("Player_Level/Label").
					GetComponent<UILabel>();
			}
		}

		private void AddIcon()
		{
			if (m_playerIcon == null)
			{
				m_playerIcon = transform.Find("Player_Icon").
					GetComponent<UIIcon>();

				// The handler is subscribed only once, because this block runs only while
				// m_playerIcon is null.
				m_playerIcon.onClick += OnPlayerClick;
			}
		}

		private UISprite m_ChatBubble;
		private UISprite ChatBubble
		{
			get
			{
				AddBubble();
				return m_ChatBubble;
			}
		}

		private void AddBubble()
		{
			if (m_ChatBubble == null)
			{
				m_ChatBubble = transform.Find("Content/BG").GetComponent<UISprite>();
			}
		}
		#endregion


		/// <summary>
		/// Right-anchored rows use an x scale of -1 on the root so the layout mirrors. Each label
		/// gets the same -1, so the two flips cancel and the text still reads normally.
		/// </summary>
		private void SetAnchorLeft(bool left)
		{
			Vector3 s = left ? Vector3.one : new Vector3(-1, 1, 1);
			Label.transform.localScale = s;
			PlayerNameLabel.transform.localScale = s;
			PlayerLevelLabel.transform.localScale = s;
			TimeStampLabel.transform.localScale = s;

			transform.localScale = s;

			if (left)
				PlayerNameLabel.alignment = NGUIText.Alignment.Left;
			else
				PlayerNameLabel.alignment = NGUIText.Alignment.Right;
		}


		// 计算本item 尺寸。。。 Vector 4[x, y, z, w]即 [Left长度，右长度，上长度，下长度，]
		// 设置计算本条item距离上下的最大行数,聊天内容最大的宽度
		public Vector4 CalcItemSize(float maxTextLength)
		{
			// Returns the cached [left, right, top, bottom] extents from CalcItemOffset.
			return CalcItemOffset(transform);
		}

		private float CalcLeftOffsetToOrigin(Bounds bounds, Vector3 origin)
		{
			return LEFT_EDGE_DIS;
		}


		// 设置时间戳位置
		private void SetTimeStampPos(float clipCenterPosX)
		{
			Transform timeParent = TimeStampLabel.transform.parent;

			var localPos = timeParent.localPosition;

			// Only x is replaced; for example, a clip centre of 300 gives x = 300 - 94 = 206,
			// while y and z stay as before.
			var pos = new Vector3(clipCenterPosX - LEFT_EDGE_DIS, localPos.y, localPos.z);

			timeParent.localPosition = pos;
		}
		#region 封装复杂count
		private UILabel m_label;
		public UILabel Label
		{
			get
			{
				AddLable();
				return m_label;
			}
		}

		private const string PREFAB_PATH = "UI/UIChatWindow";
		private const string PREFAB_NAME = "UIChatItem";
		public static VerScrollItem CreatePrefab()
		{
			return ResLoader.LoadFromAll<VerScrollItem>(PREFAB_PATH, PREFAB_NAME);
		}
		#endregion

		/// <summary>
		/// 设置消息内容，防止被多次调用
		/// </summary>
		/// <param name="msg">设置的消息ID</param>
		/// <param name="maxTextWidth">聊天框最大宽度</param>
		public void SetMsg(MsgBody msg, float maxTextWidth, float clipCenterX)
		{
			if (msg == null)
				return;

			isCalcedItemSize = false;

			SetIcon(msg.AvatarId);
			HideLevel(msg.HideLevel);

			if (!msg.HideLevel)
			{
				SetLevel(msg.PlayerLevel);
			}
			SetName(msg.PlayerName);
			HightLightBubble(msg.HightLight);

			DisplayTimeStamp(msg.DisplayTimeStamp, clipCenterX, msg.TimeStamp, msg.TimePattern);
			SetTextAndAnchor(msg.Body, !msg.IsRight, maxTextWidth);

			MaintainedMsg = msg;
		}


		public MsgBody MaintainedMsg { get; private set; }

		private void SetIcon(int id)
		{
			// If no avatar matches the id, the icon keeps whatever avatar a reused item showed
			// before.
			var avatar = Config.Get().avatar.FindAvatar(id);
			if (avatar != null)
			{
				PlayerIcon.SetAvatar(avatar);
			}
		}
		private void SetLevel(int level)
		{
			PlayerLevelLabel.text = level.ToString();
		}
		private void HideLevel(bool b)
		{
			// Toggles the Player_Level parent object rather than the label, so everything under
			// that parent hides with it.
			PlayerLevelLabel.transform.parent.gameObject.SetActive(!b);
		}
		private void SetName(string name)
		{
			PlayerNameLabel.text = name;
		}

		private void HightLightBubble(bool b)
		{
			// A highlighted bubble gets a pale yellow tint (blue at 0.75); any other bubble is
			// reset to white.
			ChatBubble.color = b ? new Color(1, 1, 0.75f, 1) : Color.white;
		}

		private void DisplayTimeStamp(bool b, float clipCenterX, double timeStamp, string partten)
		{
			Transform stamp = TimeStampLabel.transform.parent;

			// When hidden, the stamp is moved to the origin. When shown, it is reset to its
			// captured origin, then SetTimeStampPos overrides x.
			stamp.gameObject.SetActive(b);
			if (b)
			{
				stamp.localPosition = m_timeStampLabelOrigin;
				SetTimeStampPos(clipCenterX);

				string text = TimeStampToString(timeStamp, partten);
				TimeStampLabel.text = text;
				SetTimeStampSize(text);
			}
			else
			{
				stamp.localPosition = Vector3.zero;
			}
		}

		/// <summary>
		/// 步骤 内部重复使用，禁止其他调用
		/// </summary>
		private void SetTimeStampSize(string text)
		{
			// UpdateNGUIText loads this label's font settings into NGUIText so that
			// CalculatePrintedSize measures with them. Padding is then added: a measured 37.2×18
			// becomes 38+4 by 18+2, giving 42×20.
			TimeStampLabel.UpdateNGUIText();
			Vector2 realSize = NGUIText.CalculatePrintedSize(text);
			// The background is taken to be the first child of the stamp's parent. If it has no
			// UISprite, only the background resize is skipped.
			UISprite imageGround = TimeStampLabel.transform.parent.GetChild(0).GetComponent<UISprite>();

			int textWidth = Mathf.CeilToInt(realSize.x) + 4;
			int textHeight = Mathf.CeilToInt(realSize.y) + 2;

			if (null != imageGround)
			{
				imageGround.width = textWidth;
				imageGround.height = textHeight;
			}

			TimeStampLabel.width = textWidth;
			TimeStampLabel.height = textHeight;
			TimeStampLabel.transform.localPosition = Vector3.zero;
		}

		/// <summary>
		/// 时间戳转换成 时间格式输出,分为12小时与24小时
		/// 现只用于支持  方法 YMDHM(24小时制) 和  DHM（12小时制）
		/// </summary>
		/// <param name="time">UTC 存储的时间戳</param>
		/// <param name="partten">描述当前时间戳转换成时间格式</param>
		protected string TimeStampToString(double time, string partten)
		{
			// Both the formatting and the automatic pattern choice use the ToUniversalTime result
			// of the stored value. Any non-blank partten passed in is used as given.
			DateTime createTime = time.UtcSecondsToDateTime();
			DateTime localTime = createTime.ToUniversalTime();

			partten = string.IsNullOrWhiteSpace(partten) ? GetMsgPattern(localTime) : partten;

			return localTime.ToString(partten);
		}

		/// <summary>
		/// 输入发送消息时当前本地时间，自动返回要显示的格式化时间
		/// </summary>
		/// <param name="dt"></param>
		/// <returns></returns>
		protected string GetMsgPattern(DateTime dt)
		{
			// Picks the format from the whole days between local now and dt. Under 1 day gives
			// HH:mm; 1–6 days gives the GetDayOfWeek name before HH:mm; under 365 days adds MM/dd,
			// plus the year when the year differs; anything older shows the full date. A future dt
			// gives negative days, which also falls into the HH:mm case.
			DateTime t1 = DateTime.UtcNow.ToLocalTime();

			string themePartten = null;

			TimeSpan tsDt = t1 - dt;

			if (tsDt.Days < 1)
			{
				themePartten = "HH:mm";
			}
			else if (tsDt.Days < 7)
			{
				themePartten = GetDayOfWeek(dt.DayOfWeek.ToString()) + "HH:mm";
			}
			else if (tsDt.Days < 365)
			{
				if (dt.Year == t1.Year)
				{
					themePartten = "MM/dd HH:mm";
				}
				else
				{
					themePartten = "yyyy/MM/dd HH:mm";
				}
			}
			else
			{
				themePartten = "yyyy/MM/dd HH:mm";
			}

			return themePartten;
		}

		protected string GetDayOfWeek(string inputDT)
		{
			// Matches the English names produced by DayOfWeek.ToString(); any other input returns
			// the default text.
			switch (inputDT)
			{
				case "Monday": return "星期一";

				case "Tuesday": return "星期二";

				case "Wednesday": return "星期三";

				case "Thursday": return "星期四";

				case "Friday": return "星期五";

				case "Saturday": return "星期六";

				case "Sunday": return "星期日";

				default: return "系統無法判斷";
			}
		}

		public const int MAX_TEXT_LENGTH = 200;
		/// <summary>
		/// 设置文字内容， 设置气泡+文字显示区域， 设置标志
		/// </summary>
		/// <param name="text"></param>
		/// <param name="maxTextWidth">文本显示区域宽</param>
		private void SetTextAndAnchor(string text, bool isLeft, float maxTextWidth)
		{
			SetAnchorLeft(isLeft);

			// Carriage returns and line feeds are removed, so the label only wraps by width. The
			// text is then cut to 200 characters.
			text = text.Replace("\r", "").Replace("\n", "");

			if (text.Length > MAX_TEXT_LENGTH)
			{
				text = text.Substring(0, MAX_TEXT_LENGTH);
			}

			
			// 存储聊天气泡里文本的偏移
			Vector2 textOffset = new Vector2(TEXT_BOX_OFFSET_X, TEXT_BOX_OFFSET_Y);	

			// 根据文本长度获得盒子大小
			Vector2 textBoxSize = GetTextBoxSize(maxTextWidth, text);				
			
			// 根据文本大小以及偏移获得气泡大小
			Vector2 calBubbleSize = new Vector2((textBoxSize.x + textOffset.x), textBoxSize.y + textOffset.y); 

			SetWidgetSize(Label, textBoxSize);
			SetWidgetSize(ChatBubble, calBubbleSize);

			Label.text = text;

			// With the minimum text box of 100×80, the bubble is 140×100. The text is then placed
			// at (28, -10) and the bubble at (20, -10).
			Vector3 calTextPos = new Vector3((textBoxSize.x - 100) / 2 + textOffset.x * 0.7f, (-textBoxSize.y + 80 - textOffset.y) / 2, 0);
			Vector3 calBubblePos = new Vector3((calBubbleSize.x - 100) / 2, (-calBubbleSize.y + 80) / 2, 0);
			ChatBubble.transform.localPosition = calBubblePos;
			Label.transform.localPosition = calTextPos;
			
			// Must run after the bubble is positioned, because the collider reads the bubble's
			// world position.
			SetTextColliderBounds(ChatBubble.transform.position, calBubbleSize);
		}

		/// <summary>
		/// 设置文本的条两盒子大小
		/// </summary>
		private void SetTextColliderBounds(Vector3 worldPos, Vector3 size)
		{
			// Converts the bubble's world position into the collider's local space so the
			// collider's centre lands on the bubble. The Vector2 size passed in becomes a Vector3
			// with z = 0.
			Vector3 localpos = m_textCollider.transform.InverseTransformPoint(worldPos);

			m_textCollider.center = localpos;
			m_textCollider.size = size;
		}

		/// <summary>
		/// First measures the text on a single line. If it is wider than maxTextWidth, the label is
		/// fixed to that width, wrapped and measured again with ResizeHeight. The result is then
		/// raised to at least 100×80; for example, a 60×24 line becomes 100×80.
		/// </summary>
		private Vector2 GetTextBoxSize(float maxTextWidth, string text)
		{
			Vector2 realSize = GetPrintSize(text, UILabel.Overflow.ResizeFreely);

			if (realSize.x > maxTextWidth)
			{
				Label.width = Mathf.CeilToInt(maxTextWidth);
				Label.alignment = NGUIText.Alignment.Left;
				Label.multiLine = true;     // 自动multiLine 不给调大呀

				realSize = GetPrintSize(text, UILabel.Overflow.ResizeHeight);

			}
			else
			{
				Label.multiLine = false;
				Label.alignment = NGUIText.Alignment.Center;
			}

			// 限制大小
			if (realSize.x < BG_MIN_WIDTH || Mathf.Approximately(realSize.x, BG_MIN_WIDTH))
			{
				realSize = new Vector2(BG_MIN_WIDTH, realSize.y);
			}
			if (realSize.y < BG_MIN_HEIGHT || Mathf.Approximately(realSize.y, BG_MIN_HEIGHT))
			{
				realSize = new Vector2(realSize.x, BG_MIN_HEIGHT);
			}

			return realSize;
		}

		private void SetWidgetSize(UIWidget widget, Vector2 size)
		{
			widget.width = Mathf.CeilToInt(size.x);
			widget.height = Mathf.CeilToInt(size.y);
		}


		public const int BG_MIN_WIDTH = 100;
		public const int BG_MIN_HEIGHT = 80;


		private void AddLable()
		{
			if (m_label == null)
			{
				m_label = transform.Find("Content/Text").GetComponent<UILabel>();

				// The label is set to grow in height, align left and stop at MAX_LINE_COUNT lines;
				// GetTextBoxSize later switches multiLine and alignment per message.
				m_label.trueTypeFont = ResLoader.LoadFont("UI/Fonts/fzlth", "fzlth");
				m_label.overflowMethod = UILabel.Overflow.ResizeHeight;
				m_label.alignment = NGUIText.Alignment.Left;

				m_label.maxLineCount = VerScrollItem.MAX_LINE_COUNT;
			}
		}


		public float CalcLeftEdge()
		{
			return LEFT_EDGE_DIS;
		}


		private bool isCalcedItemSize;

		// 计算 当前item 相对自身原点的边界值。。
		private Vector4 m_calcedItemOffset;
		/// <summary>
		/// Each side is measured from the item's origin and never goes below zero, and LINE_SPACING
		/// pads the top and bottom. For example, bounds from (-50, -120) to (300, 40) give (50,
		/// 300, 60, 140).
		/// </summary>
		private Vector4 CalcItemOffset(Transform root)
		{
			if (isCalcedItemSize)
				return m_calcedItemOffset;

			Bounds bounds = CaculateBounds(root);
			Vector3 min = bounds.min;
			Vector3 max = bounds.max;

			// 原点上方最大长度
			float topOffsetValue = max.y > 0 ? max.y : 0;

			// 原点下方的最大长度
			float bottomSize = min.y < 0 ? Mathf.Abs(min.y) : 0;

			// 原点左方最大的长度
			float leftSize = min.x < 0 ? Mathf.Abs(min.x) : 0;

			// 原点右方最大的长度
			float rightSize = max.x > 0 ? max.x : 0;

			isCalcedItemSize = true;
			m_calcedItemOffset = new Vector4(leftSize, rightSize, topOffsetValue + LINE_SPACING, bottomSize + LINE_SPACING);

			return m_calcedItemOffset;
		}

		private Vector2 GetPrintSize(string text, UILabel.Overflow overflow)
		{
			// Reading Label first runs AddLable, so m_label is non-null before it is used directly
			// below.
			UILabel.Overflow og = Label.overflowMethod;
			Label.overflowMethod = overflow;
			bool mMultiLine = m_label.multiLine;

			if (overflow == UILabel.Overflow.ResizeFreely)
				m_label.multiLine = false;

			// The text, overflow mode and (for ResizeFreely) multiLine are swapped only to read
			// printedSize. All three are restored, so the visible label is unchanged.
			string tempText = Label.text;
			m_label.text = text;
			Vector2 printedSize = m_label.printedSize;
			m_label.text = tempText;
			m_label.overflowMethod = og;

			if (overflow == UILabel.Overflow.ResizeFreely)
				m_label.multiLine = mMultiLine;

			return printedSize;
		}



		private Bounds CaculateBounds(Transform tran)
		{
			return NGUIMath.CalculateRelativeWidgetBounds(tran, true);
		}

		/// <summary>
		/// Clears the held message, hides the row and resets position and scale, which also undoes
		/// any right-anchor mirroring. It invalidates the cached size and clears the neighbours'
		/// links back to this item.
		/// </summary>
		public virtual void ResetItem()
		{
			VerScrollItem item = this;
			item.MaintainedMsg = null;
			item.gameObject.SetActive(false);
			item.transform.localPosition = Vector3.zero;
			item.transform.localScale = Vector3.one;
			isCalcedItemSize = false;

			if (item.UpItem != null)
				item.UpItem.DownItem = null;

			if (item.DownItem != null)
				item.DownItem.UpItem = null;
		}


		/// <summary>
		/// SetTextColliderBounds reads m_textCollider, so SetMsg relies on Awake having run first.
		/// Each component is added only if its field is still unset.
		/// </summary>
		private void Awake()
		{
			// add widget 组件， w
			if (m_widget == null)
			{
				m_widget = gameObject.AddComponent<UIWidget>();
				m_widget.depth = 0x10;	// 16
			}

			if (m_textCollider == null)
			{
				m_textCollider = gameObject.AddComponent<BoxCollider>();
			}

			if (DragView == null)
			{
				DragView = gameObject.AddComponent<UIDragScrollView>();
			}
		}


		/// <summary>
		/// 玩家头像点击... 
		/// scrollpanel 负责显示 玩家信息面板。。
		/// </summary>
		public void OnPlayerClick()
		{
			// Does nothing when no ScrollPanel is assigned.
			if (ScrollPanel != null)
			{
				ScrollPanel.PlayerClick(this);
			}
		}


		/// <summary>
		/// NGUI sends OnClick to the object whose collider was hit; here that is the BoxCollider
		/// fitted around the bubble.
		/// </summary>
		public void OnClick()
		{
			if (ScrollPanel != null)
			{
				ScrollPanel.OnChildClick(this);
			}
		}
	}
}
