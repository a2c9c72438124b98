/*
 * Spawns prefab instances into an NGUI UITable. Each instance goes into the slotList entry indexed
 * by how many objects have already been spawned. Once the slots run out, instances go under the
 * table's own transform. Spawning only sets a flag, so the table repositions and the parent window
 * re-sorts its widgets once in the next LateUpdate, even when many instances are added in one
 * frame. Clear destroys what was spawned and empties the tracking list, which also restarts slot
 * assignment at slotList[0].
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;

[LuaCallCSharp(GenFlag.No)]
public class UITableSlot : MonoBehaviour
{
    public GameObject prefab;
    public Transform[] slotList;

    private UITable mTable;
    protected UIWindow mWindow;
    protected bool mRepositionNow;
    protected UIScrollView mScrollView;
    protected UIPanel mPanel;
    protected List<GameObject> mObjList = new List<GameObject>();

    public UITable GetTable() {
        if (this.mTable == null) {
            this.mTable = GetComponent<UITable>();
        }
        return this.mTable;
    }

    public UIPanel GetPanel() {
        if (this.mPanel == null) {
            this.mPanel = GetComponentInParent<UIPanel>();
        }
        return this.mPanel;
    }

    public UIScrollView GetScrollView() {
        return this.mScrollView;
    }

    private void Awake() {
        this.mWindow = GetComponentInParent<UIWindow>();
        this.mScrollView = GetComponentInParent<UIScrollView>();
    }

	private void LateUpdate() {
        if (this.mRepositionNow) {
            this.mRepositionNow = false;
            this.Reposition();
        }
    }

    public T LoadPrefab<T>() where T : MonoBehaviour
    {
        // The slot is chosen before the object is added to mObjList. So the first instance goes to
        // slotList[0] and the second to slotList[1].
        var obj = ResLoader.LoadInstance<T>(prefab, GetSlot() );
        this.mRepositionNow = true;
		this.mObjList.Add(obj.gameObject);
        return obj;
    }

    public object LoadPrefab(string typeName) {
        var go = ResLoader.LoadInstance(prefab, GetSlot());
        this.mRepositionNow = true;
        this.mObjList.Add(go.gameObject);
        if (go != null) {
            return go.GetAnyComponentToLua(typeName);
        }
        return null;
    }

    public void SetSortByNameInt()
    {
        if ( GetTable() != null )
        {
            this.GetTable().onCustomSort = Util.SortByNameAsInt;
        }
    }

    public void SetDelayReposition() {
        this.mRepositionNow = true;
    }
    
    public void Reposition() {
        UITable table = this.GetTable();
        if (table != null) {
            table.Reposition();
        }
        if (this.mWindow != null) {
            this.mWindow.SortWidgets();
        }
    }

	public void Clear()
	{
		foreach(var obj in this.mObjList)
		{
            // Entries destroyed elsewhere compare equal to null under Unity's object equality, so
            // they are skipped. Detaching first removes the object from the table's children
            // straight away.
            if (obj == null) continue;
			obj.transform.SetParent(null);
			ResLoader.DestroyObject(obj);
		}
		this.mObjList.Clear();
	}

    public void Reset() {
        if (this.mScrollView != null) {
            this.mScrollView.ResetPosition();
        }
        this.GetTable().repositionNow = true;
    }

    private Transform GetSlot() {
        // Example: with three slots and two spawned objects, slotList[2] is used. At three spawned
        // objects, the table's transform is used instead.
        if (this.slotList.Length > 0 && mObjList.Count >= 0 && mObjList.Count < this.slotList.Length) {
            return this.slotList[mObjList.Count];
        }
        return this.GetTable().transform;
    }
}
