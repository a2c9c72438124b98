/*
 * A vertically scrolling chat list on NGUI that keeps only the visible messages as live rows. All
 * messages sit in m_msgs. The rows on screen are VerScrollItem objects chained through
 * UpItem/DownItem from m_topItem down to m_bottomItem, and each row records the MsgIndex it shows.
 * CheckAdd runs every LateUpdate: it adds rows where a chain end leaves a gap inside the clip
 * region and returns a row that has scrolled fully out to the pooled stack. Awake must build the
 * scroll view, clip panel and drag collider before any of this, because all positioning reads
 * m_ScrollView and m_clipPanel. Lua listeners get events for message clicks, player clicks and a
 * drag that ends at the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChatSystem.Utils;
using UnityEngine;
using XLua;

namespace ChatSystem
{
    /// <summary>
    /// Init reads this UIWidget's width, height and depth to size the clip region, so the widget
    /// must exist.
    /// </summary>
    [RequireComponent(typeof(UIWidget))]
    [LuaCallCSharp]
    public class VerScrollPanel : MonoBehaviour
    {
        /// <summary>
        /// Depth given to the drag container's widget in AddViews.
        /// </summary>
        public const int PANEL_DEPTH = 15;
        UIScrollView m_ScrollView;
        UIDragScrollView m_DragScrollView;
        [SerializeField]
        private UIPanel m_clipPanel;
        [SerializeField]
        private GameObject m_msgPoint;
        [SerializeField]
        private GameObject m_dragPoint;
        private BoxCollider m_dragCollider;
        /// <summary>
        /// Local position of the scroll view captured in Init. The current position minus this
        /// value is how far the content has been dragged, and it is added to row positions to
        /// compare them with the clip edges.
        /// </summary>
        private Vector3 m_scrollOriginPos;
        /// <summary>
        /// Every row's MsgIndex points into this list, so inserting at the front must go through
        /// ShiftMsgIndex.
        /// </summary>
        private List<MsgBody> m_msgs = new List<MsgBody>(32);
        /// <summary>
        /// Pool of recycled rows: ReturnItem pushes onto it and GetFormCaches pops from it.
        /// </summary>
        private Stack<VerScrollItem> cachedItems = new Stack<VerScrollItem>(32);
        /// <summary>
        /// Both ends are null when nothing is shown. With a single row they are the same object.
        /// </summary>
        private VerScrollItem m_topItem;
        private VerScrollItem m_bottomItem;
        [SerializeField]
        private UIWidget m_refPanel;
        /// <summary>
        /// Text width passed to every SetMsg and CalcItemSize call, set in Init from the panel
        /// width.
        /// </summary>
        private float m_maxTextLength;

        /// <summary>
        /// -1 means not set, and the getter then reports the last message index, or 0 for an empty
        /// list.
        /// </summary>
        private int m_startIndex = -1;
        public int StartIndex
        {
            get
            {
                if (m_startIndex < 0)
                {
                    if (m_msgs.Count <= 0)
                        return 0;
                    return m_msgs.Count - 1;
                }
                else
                {
                    return m_startIndex;
                }
            }
            // The setter clamps into the list: with 10 messages, 15 becomes 9 and -3 becomes 0.
            // With an empty list any value of 0 or more stores -1.
            set
            {
                if (value >= m_msgs.Count)
                {
                    m_startIndex = m_msgs.Count - 1;
                    return;
                }
                if (value < 0)
                {
                    m_startIndex = 0;
                    return;
                }
                m_startIndex = value;
            }
        }
        public int GetMsgCount()
        {
            return m_msgs.Count;
        }

        /// <summary>
        /// True only when the bottom row shows the last message.
        /// </summary>
        public bool IsOnEnd
        { get {return m_msgs.Count > 0 && m_bottomItem != null && m_bottomItem.MsgIndex == m_msgs.Count-1; } }

        public bool IsOnStart
        { get { return m_msgs.Count > 0 && m_topItem != null && m_topItem.MsgIndex == 0; } }

        public bool IsEmpty
        { get { return m_msgs.Count == 0 || m_topItem == null || m_bottomItem == null; } }

        

        [CSharpCallLua]
        public delegate void CallbackToLua(MsgBody msg, MsgBody nil);
        public event CallbackToLua OnMsgClick;
        public event CallbackToLua OnPlayerClick;

        public event CallbackToLua OnReachTop;

        /// <summary>
        /// ScrollToStart(true) resets rows and position. Its CheckAdd returns at once because the
        /// list is now empty.
        /// </summary>
        public void Clear()
        {
            m_msgs.Clear();
            ScrollToStart(true);
        }

        public void ScrollToEnd()
        {
            ScrollToEnd(false);
        }

        /// <summary>
        /// isToEnd makes the next rebuild anchor the last message at the clip bottom. The public
        /// overload leaves the rebuild to the next LateUpdate.
        /// </summary>
        private void ScrollToEnd(bool update)
        {
            isToEnd = true;
            ResetItems(true);
            if (update)
                CheckAdd();
        }

        /// <summary>
        /// Sums row heights from the top row downward, or from the bottom row upward when there is
        /// no top row, and compares the total with the clip height. The start of -1e-05 makes an
        /// exact fit count as inside. For example, a 400 clip with rows of 150 and 200 gives 350
        /// &lt; 400, so the result is true.
        /// </summary>
        private bool IsItemsWithinClip
        {
            get
            {
                float ch = Mathf.Abs(ClipTopEdge - ClipBottomEdge);
                float computeh = -1e-05f;
                if (m_topItem != null)
                {
                    VerScrollItem itr = m_topItem;
                    // Walks the chain until a null link or a self-link; a single row is linked to
                    // itself by CheckAdd.
                    while (true)
                    {
                        Vector2 size = itr.CalcItemSize(m_maxTextLength).Size();
                        computeh += size.y;
                        if (itr.DownItem != null && itr.DownItem != itr)
                        {
                            itr = itr.DownItem;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else if (m_bottomItem != null)
                {
                    VerScrollItem itr = m_bottomItem;
                    while (true)
                    {
                        Vector2 size = itr.CalcItemSize(m_maxTextLength).Size();
                        computeh += size.y;
                        if (itr.UpItem != null && itr.UpItem != itr)
                        {
                            itr = itr.UpItem;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                return computeh < ch;
            }
        }

        public void ScrollToStart()
        {
            ScrollToStart(false);
        }

        private void ScrollToStart(bool update)
        {
            isToEnd = false;
            ResetItems(true);
            if (update)
                CheckAdd();
        }

        /// <summary>
        /// Returns both chain ends, then every child under m_msgPoint that is still active, which
        /// catches the middle rows. With resetPos, the scroll view goes back to its origin and the
        /// clip offset is zeroed, so the clip edges and the drag distance start from zero again.
        /// </summary>
        private void ResetItems(bool resetPos = true)
        {
            if (m_topItem != null)
            {
                ReturnItem(m_topItem);
                m_topItem = null;
            }
            if (m_bottomItem != null)
            {
                ReturnItem(m_bottomItem);
                m_bottomItem = null;
            }

            if (resetPos)
            {
                if (m_ScrollView != null)
                {
                    m_ScrollView.transform.localPosition = m_scrollOriginPos;
                    m_ScrollView.UpdatePosition();
                }
                if (m_clipPanel != null)
                {
                    m_clipPanel.clipOffset = Vector2.zero;
                }
            }
            if (m_msgPoint != null)
            {
                foreach (Transform child in m_msgPoint.transform)
                {
                    if (child.gameObject.activeSelf)
                    {
                        var itr = child.GetComponent<VerScrollItem>();
                        ReturnItem(itr);
                    }
                }
            }
        }

        /// <summary>
        /// With moveDown, the view follows new messages through CheckMoveDown.
        /// </summary>
        public void Add(MsgBody msg, bool moveDown = true)
        {
            m_msgs.Add(msg);
            if (moveDown)
                Down();
        }

        public void AddOnTop(MsgBody msg)
        {
            if (msg == null)
            {
                return;
            }
            // Every existing index moves up by one, so the visible rows must be rebuilt.
            m_msgs.Insert(0, msg);
            ShiftMsgIndex(1);
        }

        public void AddOnTopRange(IEnumerable<MsgBody> msgs)
        {
            // msgs is enumerated more than once, so it must yield the same items each time.
            if (msgs.Count() == 0)
            {
                return;
            }
            int cnt = msgs.Count();
            m_msgs.InsertRange(0, msgs);
            ShiftMsgIndex(cnt);
        }

        /// <summary>
        /// 当每次向顶部插入before，top会往前移动，需要更新显示数据，但保持位置
        /// </summary>
        private void ShiftMsgIndex(int offset)
        {
            // With no rows there is nothing to keep in place, and the next CheckAdd builds from
            // scratch.
            if (m_topItem == null)
            {
                return;
            }
            bool bWhere = offset > 0;
            // The row that showed index 3 must now show 3 + offset; after inserting 5 messages
            // that is 8. The index is skipped if it falls outside the list.
            int next = m_topItem.MsgIndex + offset;
            if (bWhere)
            {
                if (next > m_msgs.Count - 1)
                {
                    return;
                }
            }
            else if (next < 0)
            {
                return;
            }
            // Rebuilds with only that one row at the old top's position, and CheckAdd then refills
            // around it.
            AddUpperItem(next, true, true);
        }

        /// <param name="reset">reset All items and Create new TopItem</param>
        private void AddUpperItem(int index, bool keepPos, bool reset)
        {
            // Captures the old top's position before ResetItems clears m_topItem. With no top row,
            // keepPos is dropped and the row is placed against a clip edge.
            Vector3 lastPos = Vector3.zero;
            if (keepPos && m_topItem != null)
            {
                lastPos = m_topItem.transform.localPosition;
            }
            else
            {
                keepPos = false;
            }

            if (reset)
                ResetItems(false);
            // m_bottomItem is left null here; CheckAdd then makes the new row both ends.
            m_topItem = GetScorllItem();
            int msgIdx = index;
            MsgBody clone = m_msgs[msgIdx];
            m_topItem.MsgIndex = msgIdx;
            m_topItem.SetMsg(clone, m_maxTextLength, ClipCenterX);
            float x = CalcHorEdge(clone.IsRight, m_topItem);
            Vector4 size = m_topItem.CalcItemSize(m_maxTextLength);
            // Size z is the height above the pivot and w the height below it. Anchored at the
            // bottom, the row's bottom edge sits on ClipBottomEdge; otherwise its top edge sits on
            // ClipTopEdge. For example, a top edge of 200 and z of 30 gives y = 170.
            float y = isToEnd ? ClipBottomEdge + size.w : ClipTopEdge - size.z;;

            m_topItem.transform.localPosition = keepPos ? lastPos : new Vector3(x, y, 0);
        }

        public void AddRange(IEnumerable<MsgBody> msgs, bool moveDown = true)
        {
            if (m_ScrollView != null)
            {
                // Stops any running spring motion before new content changes the layout.
                m_ScrollView.DisableSpring();
            }
            
            bool bEmpty = m_msgs.Count == 0;
            m_msgs.AddRange(msgs);
            if (bEmpty)
            {
                // From an empty list the first rows are built immediately instead of on the next
                // frame.
                CheckAdd();
            }
            if (moveDown)
            {
                CheckMoveDown();
            }
        }
        /// <summary>
        /// final clip region, relative to parent
        /// </summary>
        float ClipTopEdge
        {
            get
            {
                // finalClipRegion is center x, center y, width, height, and the clip offset is
                // subtracted. For example, region (0,0,400,600) with offset (0,-100) gives a top
                // edge of 0 + 100 + 300 = 400.
                Vector4 clip = m_clipPanel.finalClipRegion;
                Vector2 offset = m_clipPanel.clipOffset;
                return clip.y - offset.y + clip.w / 2;
            }
        }

        float ClipLeftEdge
        {
            get
            {
                Vector4 clip = m_clipPanel.finalClipRegion;
                Vector2 offset = m_clipPanel.clipOffset;
                return clip.x - offset.x - clip.z / 2;
            }
        }

        float ClipRightEdge
        {
            get
            {
                Vector4 clip = m_clipPanel.finalClipRegion;
                Vector2 offset = m_clipPanel.clipOffset;
                return clip.x - offset.x + clip.z / 2;
            }
        }

        float ClipBottomEdge
        {
            get
            {
                Vector4 clip = m_clipPanel.finalClipRegion;
                Vector2 offset = m_clipPanel.clipOffset;
                return clip.y - offset.y - clip.w / 2;
            }
        }
        float ClipCenterX
        {
            get
            {
                // Half the clip width, regardless of where the clip is centered: 400 wide gives
                // 200.
                return (ClipRightEdge - ClipLeftEdge) / 2;
            }
        }

        /// <summary>
        /// Minimum downward drag that IsReachTop accepts.
        /// </summary>
        protected float m_reachThreshold = 50;
        bool BottomIndexVaild
        {
            get
            {
                // False when there is no bottom row, or when the bottom row shows message 0.
                return m_bottomItem != null && m_bottomItem.MsgIndex != 0;
            }
        }
        public void Down()
        {
            CheckMoveDown();
        }

        /// <summary>
        /// Refills the rows. If they no longer fit in the clip, it rebuilds from the last message.
        /// It then measures where the message after the bottom row would end and scrolls up just
        /// enough to bring that bottom edge onto the clip bottom.
        /// </summary>
        private void CheckMoveDown()
        {
            if (BottomIndexVaild == false)
                return;
            CheckAdd();

            if (IsItemsWithinClip == false)
            {
                ScrollToEnd(true);
            }

            if (m_ScrollView == null)
                return;
            // Drag offset since Init; it turns the bottom row's local y into clip space.
            Vector3 disctance = m_ScrollView.transform.localPosition - m_scrollOriginPos;
            //insert next item
            Vector4 size = m_bottomItem.CalcItemSize(m_maxTextLength);
            //bottomPos
            float nextY = m_bottomItem.transform.localPosition.y - size.w + disctance.y;
            float lastY;
            if (m_bottomItem.MsgIndex < m_msgs.Count - 1)
            {
                var msg = m_msgs[m_bottomItem.MsgIndex + 1];
                var clone = GetScorllItem();
                clone.SetMsg(msg, m_maxTextLength, ClipCenterX);
                // The clone is used only to measure the next message's height and goes straight
                // back to the pool.
                float cloneSize = clone.CalcItemSize(m_maxTextLength).VerSize();

                lastY = nextY - cloneSize;
                ReturnItem(clone);
            }
            else
            {
                lastY = nextY;
            }
            float barLine = ClipBottomEdge;
            // Scrolls only when content ends below the clip. For example, lastY -350 against an
            // edge of -300 moves the content up by 50.
            if (lastY < barLine)
            {
                float realShift = Mathf.Abs(lastY - barLine);
                m_ScrollView.MoveRelative(new Vector3(0, realShift));
                m_ScrollView.UpdatePosition();
            }
        }

        /// <summary>
        /// Drops the top row into the pool and promotes the row below it. It does nothing for a
        /// single, self-linked row.
        /// </summary>
        private void MoveUpItemDown()
        {
            if (m_topItem.DownItem == null || m_topItem.DownItem == m_topItem)
            {
                return;
            }
            var tmp = m_topItem.DownItem;
            ReturnItem(m_topItem);
            m_topItem = tmp;
        }

        /// <summary>
        /// Mirror of MoveUpItemDown for the bottom end.
        /// </summary>
        private void MoveDownItemUP()
        {
            if (m_bottomItem.UpItem == null || m_bottomItem.UpItem == m_bottomItem)
            {
                return;
            }
            var tmp = m_bottomItem.UpItem;
            ReturnItem(m_bottomItem);
            m_bottomItem = tmp;
        }

        bool IsReachTop()
        {
            // With no rows, the list counts as at the top.
            if (m_topItem == null)
                return true;
            if (m_topItem.MsgIndex != 0)
                return false;
            if (m_ScrollView == null)
                return false;

            Vector3 disctance1 = m_ScrollView.transform.localPosition - m_scrollStartPos;
            // Since the drag started, local y must have fallen by at least m_reachThreshold. With
            // the start at 0, -60 passes and -30 does not.
            if (disctance1.y > 0 || disctance1.y > -m_reachThreshold)
                return false;

            Vector3 disctance = m_ScrollView.transform.localPosition - m_scrollOriginPos;
            var size = m_topItem.CalcItemSize(m_maxTextLength);
            // The first message's top edge, in clip space, must be below the clip top.
            return m_topItem.transform.localPosition.y + size.z + disctance.y < ClipTopEdge;
        }

        /// <summary>
        /// Ensures one row exists, then fixes each end of the chain. At the top it either recycles
        /// one row that is fully above the clip or keeps adding earlier messages until the gap is
        /// closed. The bottom end gets the same treatment with later messages. Each end recycles at
        /// most one row per call.
        /// </summary>
        private void CheckAdd()
        {
            #region tools
            if (m_msgs.Count <= 0)
                return;
            Vector3 disctance;

            if (m_bottomItem == null && m_topItem == null)
            {
                // The first row is the last message when anchored to the end, otherwise message 0.
                int index = isToEnd ? m_msgs.Count - 1 : 0;
                AddUpperItem(index, false, false);
            }
            if (m_bottomItem == null)
            {
                // A single row is both ends and links to itself.
                m_bottomItem = m_topItem;
                m_bottomItem.UpItem = m_topItem;
                m_topItem.DownItem = m_bottomItem;
            }
            if (m_ScrollView == null)
                return;
            #endregion

            disctance = m_ScrollView.transform.localPosition - m_scrollOriginPos;
            while (true)
            {
                var size = m_topItem.CalcItemSize(m_maxTextLength);
                var topItemPos = m_topItem.transform.localPosition;
                // The top row's bottom edge is above the clip top, so the row is fully scrolled
                // out.
                if (topItemPos.y - size.w + disctance.y > ClipTopEdge)
                {
                    if (m_topItem == m_bottomItem)
                    {
                        //only one item
                        break;
                    }
                    // While the bottom row shows the last message, an off-screen top row is kept.
                    if (m_bottomItem.MsgIndex >= m_msgs.Count - 1)
                    {
                        if (isToEnd == false)
                        {
                            //first time update, top == bottom, topIdx = 0
                            break;
                        }
                        else
                        {
                            //topIdx = msgend
                            break;
                        }
                    }
                    //self update
                    MoveUpItemDown();
                    break;
                }
                // The top row's top edge is below the clip top, leaving a gap above.
                if (topItemPos.y + size.z + disctance.y < ClipTopEdge)
                {
                    if (m_topItem.MsgIndex <= 0)
                    {
                        //add start
                        break;
                    }
                    var msgData = m_msgs[m_topItem.MsgIndex - 1];
                    var clone = GetScorllItem();
                    clone.SetMsg(msgData, m_maxTextLength, ClipCenterX);

                    Vector4 tsize = clone.CalcItemSize(m_maxTextLength);
                    float x = CalcHorEdge(msgData.IsRight, clone);
                    // The new row's bottom edge meets the old top edge. For example, a top row at
                    // y 100 with z 20 has its top edge at 120, so a new row with w 15 gets y 135.
                    Vector3 nextPos = new Vector3(x, topItemPos.y + size.z + tsize.w, topItemPos.z);
                    m_topItem.UpItem = clone;
                    clone.UpItem = null;
                    clone.DownItem = m_topItem;
                    clone.MsgIndex = m_topItem.MsgIndex - 1;
                    m_topItem = clone;
                    clone.transform.localPosition = nextPos;
                    continue;
                }
                break;
            }
            while (true)
            {
                var size = m_bottomItem.CalcItemSize(m_maxTextLength);
                var bottomItemPos = m_bottomItem.transform.localPosition;
                // The bottom row's top edge is below the clip bottom, so the row is fully scrolled
                // out.
                if (bottomItemPos.y + size.z + disctance.y < ClipBottomEdge)
                {
                    if (m_topItem == m_bottomItem)
                    {
                        //only on item
                        break;
                    }
                    // While the top row shows message 0, an off-screen bottom row is kept.
                    if (m_topItem.MsgIndex <= 0)
                    {
                        //TopIndex first 0
                        break;
                    }
                    MoveDownItemUP();
                    break;
                }
                // The bottom row's bottom edge is above the clip bottom, leaving a gap below.
                if (bottomItemPos.y - size.w + disctance.y > ClipBottomEdge)
                {
                    if (m_bottomItem.MsgIndex >= m_msgs.Count - 1)
                    {
                        //msg last
                        break;
                    }
                    var msgData = m_msgs[m_bottomItem.MsgIndex + 1];
                    var clone = GetScorllItem();
                    clone.SetMsg(msgData, m_maxTextLength, ClipCenterX);

                    Vector4 tsize = clone.CalcItemSize(m_maxTextLength);
                    float x = CalcHorEdge(msgData.IsRight, clone);
                    // The new row's top edge meets the old bottom edge.
                    Vector3 nextPos = new Vector3(x, bottomItemPos.y - size.w - tsize.z, bottomItemPos.z);
                    m_bottomItem.DownItem = clone;
                    clone.DownItem = null;
                    clone.UpItem = m_bottomItem;
                    clone.MsgIndex = m_bottomItem.MsgIndex + 1;
                    m_bottomItem = clone;
                    clone.transform.localPosition = nextPos;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Right-side messages are inset from the right clip edge and left-side ones from the left.
        /// For example, a left edge of -200 with CalcLeftEdge 30 gives x = -170.
        /// </summary>
        private float CalcHorEdge(bool isRight, VerScrollItem item)
        {
            float itemLength = item.CalcLeftEdge();
            float edge = isRight ? ClipRightEdge : ClipLeftEdge;
            return edge + (isRight ? -itemLength : itemLength);
        }

        VerScrollItem GetScorllItem()
        {
            VerScrollItem ret = GetFormCaches();
            // Clears the index and links so a pooled row carries nothing from its previous place
            // in the chain.
            ret.MsgIndex = 0;
            ret.DownItem = null;
            ret.UpItem = null;
            ret.gameObject.SetActive(true);
            return ret;
        }

        VerScrollItem GetFormCaches()
        {
            VerScrollItem item;
            if (cachedItems.Count == 0)
            {
                item = CreateNewItem();
            }
            else
            {
                item = cachedItems.Pop();
                // A popped row that is still active is dropped from the stack, and the next one is
                // popped instead.
                if (item.gameObject.activeSelf)
                {
                    //this is a bug
                    item = GetFormCaches();
                }
            }
            return item;
        }

        VerScrollItem CreateNewItem()
        {
            // Only a non-null prefab is parented under the message container and tied to this
            // panel and its scroll view.
            VerScrollItem item = VerScrollItem.CreatePrefab();
            if (item != null)
            {
                item.transform.SetParent(m_msgPoint.transform, false);
                item.ScrollPanel = this;
                item.DragView.scrollView = m_ScrollView;
            }
            return item;
        }
        private void ReturnItem(VerScrollItem item)
        {
            // The row is reset before it is pooled.
            item.ResetItem();
            cachedItems.Push(item);
        }

        /// <summary>
        /// Creates the two containers when they are not assigned. It puts a scroll view and clip
        /// panel on the message container, and a drag component and widget on the drag container,
        /// then links the drag component to the scroll view.
        /// </summary>
        private void AddViews()
        {

            if (m_dragPoint == null)
            {
                m_dragPoint = new GameObject("drag_container");
                m_dragPoint.transform.SetParent(transform, false);
            }
            if (m_msgPoint == null)
            {
                m_msgPoint = new GameObject("msg_mount_point");
                m_msgPoint.transform.SetParent(transform, false);
            }
            CheckAndAddComponent(ref m_ScrollView, m_msgPoint);
            CheckAndAddComponent(ref m_clipPanel, m_msgPoint);
            CheckAndAddComponent(ref m_DragScrollView, m_dragPoint);
            UIWidget widget = null;
            CheckAndAddComponent(ref widget, m_dragPoint);

            m_DragScrollView.scrollView = m_ScrollView;
            m_dragPoint.GetComponent<UIWidget>().depth = PANEL_DEPTH;
        }

        /// <param name="obj">放在哪个Obj上</param>
        private void CheckAndAddComponent<T>(ref T t, GameObject obj = null) where T : UnityEngine.Component
        {
            // An assigned reference is kept. Otherwise an existing component on the target, or on
            // this object when none is given, is reused before a new one is added.
            if (t != null)
                return;
            var park = obj == null ? this.gameObject : obj;
            t = park.GetComponent<T>();
            if (t == null)
                t = park.AddComponent<T>();
        }

        private void Init()
        {
            // Must run first, because every following line uses the components it ensures.
            AddViews();
            m_clipPanel.clipping = UIDrawCall.Clipping.SoftClip;
            m_ScrollView.movement = UIScrollView.Movement.Vertical;
            // The origin is captured only after the scroll view exists; all drag distances are
            // measured from it.
            m_scrollOriginPos = m_ScrollView.transform.localPosition;
            // Removing before adding keeps a handler from being subscribed twice.
            m_ScrollView.onDragFinished -= OnDragFinished;
            m_ScrollView.onDragFinished += OnDragFinished;
            m_ScrollView.onDragStarted -= OnDragStart;
            m_ScrollView.onDragStarted += OnDragStart;

            int uiLayerIdx = LayerMask.NameToLayer("UI");
            NGUITools.SetChildLayer(this.transform, uiLayerIdx);

            m_refPanel = this.gameObject.GetComponent<UIWidget>();
            var panel = m_refPanel;
            // The clip region takes the size of this object's UIWidget.
            m_clipPanel.baseClipRegion = new Vector4(0, 0, panel.width, panel.height);
            m_clipPanel.depth = panel.depth;

            m_maxTextLength = panel.width - 188 - 40;

            Vector4 clipSize = m_clipPanel.finalClipRegion;
            m_dragCollider = m_DragScrollView.gameObject.AddComponent<BoxCollider>();
            // The drag collider covers the full clip area, so drags anywhere in it move the view.
            m_dragCollider.size = new Vector3(clipSize.z, clipSize.w, 0);

        }

        protected void OnDragFinished()
        {
            // OnReachTop is raised only when the drag ends with IsReachTop true.
            if (IsReachTop())
                if (OnReachTop != null)
                    OnReachTop(null, null);
        }

        /// <summary>
        /// Set when a drag starts and read by IsReachTop.
        /// </summary>
        Vector3 m_scrollStartPos;
        private void OnDragStart()
        {
            if (m_ScrollView != null)
                m_scrollStartPos = m_ScrollView.transform.localPosition;
        }

        // Use this for initialization
        void Awake()
        {
            Init();
        }
        /// <summary>
        /// Chooses whether new rows anchor to the clip bottom (true) or top (false).
        /// </summary>
        bool isToEnd = false;
        // Update is called once per frame
        void LateUpdate()
        {
            // Each frame the rows are matched to wherever NGUI moved the scroll view.
            CheckAdd();
        }

        void OnDestroy()
        {
            // Pooled rows and messages are released along with the panel.
            ResetItems();
            cachedItems.Clear();
            m_msgs.Clear();
        }

        void OnDisable()
        {
            if (m_ScrollView != null)
            {
                // Stops any spring motion when the panel is hidden.
                m_ScrollView.DisableSpring();
            }
        }


        protected virtual void MsgClicked(MsgBody obj)
        {
            if (OnMsgClick != null)
                OnMsgClick(obj, obj);
        }

        protected virtual void PlayerClicked(MsgBody obj)
        {
            if (OnPlayerClick != null)
                OnPlayerClick(obj, obj);
        }

        /// <summary>
        /// Returns null for a missing row or an index outside the list, for example after Clear.
        /// </summary>
        MsgBody GetMsgByItem(VerScrollItem child)
        {
            if (child == null)
                return null;
            int msgidx = child.MsgIndex;
            if (msgidx < 0 || msgidx > m_msgs.Count - 1)
                return null;
            return m_msgs[msgidx];
        }

        public void OnChildClick(VerScrollItem child)
        {
            MsgBody msg = GetMsgByItem(child);
            if (msg == null)
                return;
            MsgClicked(msg);
        }

        public void PlayerClick(VerScrollItem child)
        {
            var msg = GetMsgByItem(child);
            if (msg == null)
                return;
            PlayerClicked(msg);

        }



    }

}
