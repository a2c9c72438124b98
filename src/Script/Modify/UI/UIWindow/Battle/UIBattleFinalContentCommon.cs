/*
 * Gathers buff (id, layer) and item (id, count) pairs, then fills two tables from them when the
 * component is enabled. Each entry is loaded, its effect is switched on one frame later, and the
 * table is repositioned after every entry. The pairs must be added before the object is enabled or
 * before StartLoad* is called. The class also loads and destroys the result camera prefab for
 * subclasses.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using NetIOLayer;
using UnityEngine;

public class UIBattleFinalContentCommon : MonoBehaviour
{
    public UITableSlot tableBuff;
	public UITableSlot tableItem;

    private List<System.Collections.Generic.KeyValuePair<int, int>> mBuffList = new List<System.Collections.Generic.KeyValuePair<int, int>>();
    private List<System.Collections.Generic.KeyValuePair<int, int>> mItemList = new List<System.Collections.Generic.KeyValuePair<int, int>>();

	private UIBattleFinalCamera mActorCamera;
    /// <summary>
    /// Clears the buff table and both lists, but not the item table. The item table is only emptied
    /// by the next CoLoadItemList.
    /// </summary>
    public void ClearBuff()
    {
        tableBuff.Clear();
        mBuffList.Clear();
        mItemList.Clear();
    }

    public void AddBuff(int id, int layer)
    {
        mBuffList.Add(new KeyValuePair<int, int>(id, layer));
    }

    private UIBattleFinalWindowBuf LoadBuff(int id, int layer)
    {
        UIBattleFinalWindowBuf item = tableBuff.LoadPrefab<UIBattleFinalWindowBuf>();
        if (item != null)
        {
            item.SetProperty(id, layer);
        }
        return item;
    }

    public void StartLoadBuffList()
    {
        StartCoroutine(CoLoadBuffList());
    }

    private IEnumerator CoLoadBuffList()
    {
		// Waiting until the end of the frame lets callers add entries in the same frame in which
		// the object was enabled. The lists must not change while the loops below run, because a
		// List enumerator throws if its list is modified across the yields.
		yield return new WaitForEndOfFrame();
        tableBuff.Clear();
        foreach (KeyValuePair<int, int> item in mBuffList)
        {
            var buff = LoadBuff(item.Key, item.Value);
            if (buff != null)
            {
                // Switching the effect on one frame after the prefab loads staggers the reveal:
                // three buffs take at least three frames.
                yield return null;
                buff.effect.gameObject.SetActive(true);
            }
            tableBuff.Reposition();
        }
    }
		
	public void AddItem(int id, int count)
	{
        mItemList.Add(new KeyValuePair<int, int>(id, count));
	}

	private UIBattleFinalWindowItem LoadItem(int id, int count)
	{
		var item = tableItem.LoadPrefab<UIBattleFinalWindowItem>();
		if (item != null)
		{
			item.SetProperty(id, count);
		}
		return item;
	}
    public void StartLoadItemList()
    {
        StartCoroutine(CoLoadItemList());
    }

    private IEnumerator CoLoadItemList()
    {
        yield return new WaitForEndOfFrame();
        tableItem.Clear();
        foreach (KeyValuePair<int, int> v in mItemList)
        {
            var item = LoadItem(v.Key, v.Value);
            if (item != null)
            {
                yield return null;
                item.effect.SetActive(true);
            }
            tableItem.Reposition();

        }
    }
	
	public void LoadCamera(bool isSuccess)
	{
		// The load is async, so mActorCamera stays null until the callback runs. The prefab is
		// moved to y = -1000, away from the scene's origin.
		ResLoader.LoadFromAllAsync<UIBattleFinalCamera>("Prefabs", "FinalCamera", (UIBattleFinalCamera cam) =>
			{
				mActorCamera = cam;
				mActorCamera.SetProperty(isSuccess);
				mActorCamera.transform.position = new Vector3(0, -1000, 0);
			});
	}

    /// <summary>
    /// Calling this again after a release does nothing.
    /// </summary>
    public void ReleaseCamera()
	{
		if (mActorCamera != null)
		{
			ResLoader.DestroyObject(mActorCamera.gameObject);
			mActorCamera = null;
		}
	}
	
	/// <summary>
	/// Virtual, so that subclasses can also load the camera after both lists start loading.
	/// </summary>
	protected virtual void OnEnable()
    {
        StartLoadBuffList();
        StartLoadItemList();
    }
}
