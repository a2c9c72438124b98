/*
 * Transport door trigger. It lays a line of arrow effects from the local player to the door, may
 * load a door model and a buff from level config, and reports the local player's entry to the
 * server. Awake registers the door with SceneObjectMgr. SetProperty sets the door's ID and
 * position and starts the asynchronous loads. Entering sends the door ID, hides the arrows and
 * marks the actor as inside; leaving clears that mark.
 */
using UnityEngine;
using System.Collections.Generic;

public class SceneTriggerTransportDoor : SceneTrigger
{
    protected int mID;
    protected int mBuffID = 0;
    protected List<GameObject> mArrowList = new List<GameObject>();
    public Transform headUISlot;

    public override void Awake()
    {
        base.Awake();
        SingletonObject<SceneObjectMgr>.Get().AddTransportDoor(this);
    }

    public int GetBuffID()
    {
        return mBuffID;
    }

    public async void SetProperty(int id, int partID, Vector3 pos)
    {
        mID = id;
        transform.position = pos;

        // Arrows are placed every 3 units: a path of 10 units gives ceil(10/3) = 4 arrows, at 0,
        // 3, 6 and 9 units along it.
        float distInterval = 3;
        LineLerp line = new LineLerp();
        if (null != SingletonObject<ActorMgr>.Get().selfActor)
        {
            // Without a local actor, the line has only the door point.
            line.AddPoint(SingletonObject<ActorMgr>.Get().selfActor.GetPos());
        }
        line.AddPoint(pos);
        int count = Mathf.CeilToInt(line.maxLength / distInterval);
        for (int j = 0; j < count; j++)
        {
            Vector3 dir = Vector3.zero;
            Vector3 curPos = line.GetPoint(j * distInterval / line.maxLength, ref dir);
            LoadArrow(curPos, dir);
        }

        // partID selects the level part whose scene config holds the gate item list. Entry 0 names
        // a model under DropModel, entry 1 its uniform scale, and entry 2 the buff ID.
        StringVariable sv = SingletonObject<DataCenterLevel>.Get().mapLevelInfo.level_part.GetValue(partID);
        if (sv != null)
        {
            ConfigLevelScene cfg = SingletonObject<Config>.Get().level_scene.Find(sv.intValue);
            if (cfg != null)
            {
                var ls = cfg.TransferGateItem.variables;
                if (ls.Count >= 2)
                {
                    SceneObjectDropItem dropItem = await ResLoader.LoadFromAllAsync<SceneObjectDropItem>("DropModel/", ls[0].strValue, transform);
                    if (dropItem != null)
                    {
                        dropItem.transform.localScale = Vector3.one * ls[1].floatValue;
                    }
                }

                if (ls.Count >= 3)
                {
                    // Set before the head bar window loads, so GetBuffID already returns the buff
                    // ID while the head bar is created.
                    mBuffID = ls[2].intValue;
                    UIHeadBarWindow window = await SingletonObject<UI>.Get().GetWindowAsync<UIHeadBarWindow>();
                    if (window != null)
                    {
                        window.CreateHeadBar(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This is async void, so each arrow joins mArrowList only when its load finishes, after
    /// SetProperty has returned.
    /// </summary>
    async void LoadArrow(Vector3 curPos, Vector3 dir)
    {
        var prefab = await ResLoader.LoadFromAllAsync("EffectPublic", "jiantou");
        if (prefab != null)
        {
            prefab.transform.position = curPos;
            prefab.transform.forward = dir;
            mArrowList.Add(prefab);
        }
    }

    protected override void OnActorEnter(Actor actor)
    {
        base.OnActorEnter(actor);
        Net.Get().SendCF_PVP_ActorTouchTransferPort_Msg(mID);
        // Only arrows loaded by now are hidden.
        foreach (var item in mArrowList)
        {
            item.SetActive(false);
        }

        actor.isInTransportDoor = true;
    }

    protected override void OnActorLeave(Actor actor)
    {
        base.OnActorLeave(actor);
        actor.isInTransportDoor = false;
    }

    void Update()
    {

    }
}
