/*
 * Runs a five-slot carousel of hero icons. OnEnable gathers ids (owned heroes first, then
 * configured player heroes not already listed), lays five slots along an arc and creates an icon
 * in each. RoleUp and RoleDown tween the whole object 25 degrees and rescale the icons. After the
 * tween they move the icon at one end to the other end, snap the rotation back and rebind icons to
 * slots, so the turn looks continuous. Slot and icon index 2 is the centre, whose hero is then
 * shown through UIHeroController and the main player window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIMainPlayerCircle : MonoBehaviour
{
    public GameObject prefab;
    /// <summary>
    /// Out-of-range indices map to id 0.
    /// </summary>
    public int IndexToID(int i)
    {
        if (i >= 0 && i < mIDList.Count)
        {
            return mIDList[i];
        }
        return 0;
    }

    public void SyncRoleLockState()
    {
        for(int i =0; i < mIcons.Count; i++)
        {
            mIcons[i].SyncRoleLockState();
        }
    }

    public int GetActorCount()
    {
        return mIDList.Count;
    }

    /// <summary>
    /// mChilds are the five fixed slots. mIcons is kept in slot order, so mIcons[2] is always the
    /// centre icon.
    /// </summary>
    List<GameObject> mChilds = new List<GameObject>();
    List<UIMainPlayerRoleIcon> mIcons = new List<UIMainPlayerRoleIcon>();
    List<int> mIDList = new List<int>();
    /// <summary>
    /// mCo is the running single spin and blocks overlapping spins. mOuterCo is the
    /// RoleToCurHeroIcon loop.
    /// </summary>
    Coroutine mCo;
    Coroutine mOuterCo;

    void OnEnable()
    {
        List<ConfigActor> playerList = new List<ConfigActor>();
        Config.Get().monster_stats.CollectActorByMonsterType((int)ETemplateMonsterType.PlayerHero, playerList);

        mIDList.Clear();
        mCo = null;
        mOuterCo = null;

        foreach (var v in DataCenterHero.Get().heroList)
        {
            mIDList.Add(v.actorInfo.id);
        }

        // The Contains check keeps ids unique while owned heroes stay first.
        foreach (var v in playerList)
        {
            if (!mIDList.Contains(v.id))
            {
                mIDList.Add(v.id);
            }                
        }

        foreach (var c in mChilds)
        {
            Destroy(c);
        }
        mChilds.Clear();

        for (int i =0; i < 5; i++)
        {
            GameObject go = new GameObject("Node2");
            go.transform.parent = transform;
            go.transform.Reset();
            mChilds.Add(go);
        }

        float angleZ = 25;

        Matrix4x4 matrix = Matrix4x4.Rotate(Quaternion.AngleAxis(angleZ, new Vector3(0, 0, 1))); //手动顺时针转25度
        Matrix4x4 matrix2 = Matrix4x4.Rotate(Quaternion.AngleAxis(-angleZ, new Vector3(0, 0, 1))); //手动逆时针转25度


        //每次设置位置要Vector4强制转成[1,0,0,0]，不然[0,0,0,1]会导致每次点击选择，icon想Y偏移
        Vector4 v1 = new Vector4(1, 0, 0, 0) * 480; //6个icon 排成一排，X等距宽度设置
        mChilds[2].transform.localPosition = v1; //中间那个露出来的（因为遮罩，有边框那个）
        // Each matrix turns 25 degrees about z. With v1 at (480,0,0), slot 1 sits at 25 degrees,
        // slot 0 at 50 degrees, slot 3 at -25 degrees and slot 4 at -50 degrees, all 480 units
        // from the pivot.
        Vector4 v2 = matrix * v1; //中间那个之后（id大一点）第一个icon
        mChilds[1].transform.localPosition = v2;
        v2 = matrix * v2; //中间那个之后（id大一点）第二个icon
        mChilds[0].transform.localPosition = v2;

        Vector4 v3 = matrix2 * v1; //中间之前（id小一点）那个
        mChilds[3].transform.localPosition = v3;
        v3 = matrix2 * v3;
        mChilds[4].transform.localPosition = v3; //最后那个

        LoadIcons();

    }

    void LoadIcons()
    {
        foreach (var v in mIcons)
        {
            ResLoader.DestroyObject(v.gameObject);
        }
        mIcons.Clear();

        for(int i = 0; i < 5; i++)
        {
            // Indices wrap. With 3 ids the slots get 0,1,2,0,1.
            LoadIcon(i % GetActorCount(), mChilds[i].transform);
        }

        // A time of 0 applies the sizes at once: centre 1.2, neighbours 1, ends 0.5.
        TweenScale(0, 0.5f, 0);
        TweenScale(1, 1f, 0);
        TweenScale(2, 1.2f, 0);
        TweenScale(3, 1, 0);
        TweenScale(4, 0.5f, 0);
    }
    
    void LoadIcon(int index, Transform slot)
    {
        UIMainPlayerRoleIcon prefab = ResLoader.LoadInstance<UIMainPlayerRoleIcon>(this.prefab, slot);
        if(prefab != null)
        {
            prefab.SetProperty(this, index, slot);
            // The icon is moved out from under the slot to this object's parent, so it is not a
            // child of the rotating object.
            prefab.transform.parent = this.transform.parent;
            mIcons.Add(prefab);
        }
    }

    void SyncSlots()
    {
        for (int i= 0; i < mChilds.Count; i++)
        {
            // This assumes mIcons has one entry per slot, so after a list shift icon i is bound to
            // slot i again.
            mIcons[i].SetFollowSlot(mChilds[i].transform);
        }
    }

    void TweenScale(int i, float scale, float t)
    {
        TweenScale scaleTween = UITweener.Begin<TweenScale>(mIcons[i].gameObject, t);
        scaleTween.from = mIcons[i].transform.localScale;
        scaleTween.to = Vector3.one * scale;

        TweenColor colorTween = UITweener.Begin<TweenColor>(mIcons[i].tex.gameObject, t);
        colorTween.from = mIcons[i].tex.color;
        // Only the centre sizes (1.2 or 1.3) get full white, and every other icon is dimmed to
        // 70%.
        if(scale > 1)
        {
            colorTween.to = Color.white;
        }
        else
        {
            colorTween.to = Color.white * 0.7f;
        }
    }

    public void RoleUp()
    {
        if (mCo != null)
            return;
        mCo = StartCoroutine(CoRoleUp(0.5f, false));
    }

    IEnumerator CoRoleDown(float roleTime, bool isRoleToCurHeroIcon)
    {
        // 25 degrees equals the slot spacing, so each icon ends exactly where its neighbour slot
        // was.
        float angle = 25;
        float tRole = roleTime;
        TweenRotation rotTween = UITweener.Begin<TweenRotation>(gameObject, tRole);
        rotTween.from = new Vector3(0, 0, 0);
        rotTween.to = new Vector3(0, 0, angle);


        TweenScale(0, 0, tRole);
        TweenScale(1, 0.5f, tRole);
        TweenScale(2, 1.0f, tRole);
        TweenScale(3, 1.3f, tRole);
        TweenScale(4, 1, tRole);

        // The extra 0.1 seconds lets the tweens finish before the rotation is reset.
        yield return new WaitForSeconds(tRole + 0.1f);

        //黑科技，挪，微不可查
        var v = mIcons[0];
        mIcons.RemoveAt(0);
        mIcons.Add(v);

        v.SetRoleIcon(mIcons[mIcons.Count - 2].GetRightIndex());
        v.transform.localScale = Vector3.one * 0.5f;

        // The rotation snaps to zero while every icon moves one slot, so the layout on screen does
        // not jump.
        transform.Reset();
        SyncSlots();


        bool isClickCurIcon = SingletonObject<DataCenterHero>.Get().selectedHeroID == IndexToID(mIcons[2].GetIndex()); //判断是否点击了中间主角头像，如果是角色主要是旋转效果，不加载场景了，不是则加载
        // Plain spins always load the centre. Spins driven by RoleToCurHeroIcon load it only when
        // it matches selectedHeroID.
        if (isRoleToCurHeroIcon == false || isClickCurIcon == true)
        {
            LoadCenterHero();
        }

        mCo = null; //旋转结束了
        yield return null;
    }

    public void RoleDown()
    {
        if (mCo != null)
            return;
        mCo = StartCoroutine(CoRoleDown(0.5f, false));
    }

    IEnumerator CoRoleUp(float roleTime, bool isRoleToCurHeroIcon)
    {
        float angle = 25;

        float tRole = roleTime;
        TweenRotation rotTween = UITweener.Begin<TweenRotation>(gameObject, tRole);
        rotTween.from = new Vector3(0, 0, 0);
        rotTween.to = new Vector3(0, 0, -angle);

        TweenScale(4, 0, tRole);
        TweenScale(3, 0.5f, tRole);
        TweenScale(2, 1.0f, tRole);
        TweenScale(1, 1.2f, tRole);
        TweenScale(0, 1, tRole);

        yield return new WaitForSeconds(tRole + 0.1f);

        //黑科技，挪，微不可查
        var v = mIcons[mIcons.Count - 1];
        mIcons.RemoveAt(mIcons.Count - 1);
        mIcons.Insert(0, v);

        v.SetRoleIcon(mIcons[1].GetLeftIndex());
        v.transform.localScale = Vector3.one * 0.5f;
          
        transform.Reset();
        SyncSlots();

        bool isClickCurIcon = SingletonObject<DataCenterHero>.Get().selectedHeroID == IndexToID(mIcons[2].GetIndex()); //判断是否点击了中间主角头像，如果是角色主要是旋转效果，不加载场景了，不是则加载
        if(isRoleToCurHeroIcon == false || isClickCurIcon == true)
        {
            LoadCenterHero();
        }

        mCo = null; //旋转结束了
        yield return null;
    }

    public void RoleToCurHeroIcon(int id)
    {
        if (mOuterCo != null)
            return;
        mOuterCo = StartCoroutine(CoRoleToCurHeroIcon(id));
    }

    IEnumerator CoRoleToCurHeroIcon(int id)
    {
        // The loop spins upward in 0.3-second steps until the centre id equals id, and waits a
        // frame while another spin runs.
        while (id != IndexToID(mIcons[2].GetIndex()))
        {
            if(mCo == null)
            {
                mCo = StartCoroutine(CoRoleUp(0.3f, true));
                // Yielding on the spin means the next check sees the shifted mIcons.
                yield return mCo;
            }
            else
            {
                yield return null;
            }
        }

        mOuterCo = null;
    }

    async void LoadCenterHero()
    {
        SyncCurHeroFlag();
        int id = IndexToID(mIcons[2].GetIndex());
        // LoadHero is not awaited, so the window info may update before the actor appears.
        if (SingletonObject<UIHeroController>.Get() != null)
        {
            SingletonObject<UIHeroController>.Get().LoadHero(id);
            // Name and power come from config. They are skipped if the id has no entry.
            ConfigActor actorInfo = SingletonObject<Config>.Get().monster_stats.Find(id);
            if(actorInfo != null)
            {
                UIWindow win = await SingletonObject<UI>.Get().GetWindowAsync(EWindow.UIMainPlayerWindow);
                if(win != null)
                {
                    //显示英雄名字和战力
                    win.CallFunc("SetHeroInfo", actorInfo);
                }
            }

        }
    }

    void SyncCurHeroFlag()
    {
        foreach (var v in mIcons)
        {
            v.curSprite.gameObject.SetActive(false);
        }

        // Only the centre icon shows the current-hero marker.
        mIcons[2].curSprite.gameObject.SetActive(true);
    }
}
