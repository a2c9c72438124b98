/*
 * Holds the buffs on an actor and runs them. Adding an id that is already present sets its layer
 * and restarts it; adding a new id first removes any buff of the same non-zero group, then builds
 * a Buff from config and enters it. Removal and teardown call each buff's OnDestroy before
 * dropping it, and Update ticks every buff once per call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorCodeBuffList : ActorCode
{
    private List<Buff> mBuffs = new List<Buff>();

    [HideInInspector]
    public int prevSelectedBuffID;

    /// <summary>
    /// Returns true in every case, even when the config has no entry for id and nothing is added.
    /// For an existing buff only layer is applied before Restart; releaser, leftTime and skillIndex
    /// are ignored.
    /// </summary>
    public bool AddBuff(Actor releaser, int id, int layer, float leftTime, EActorSkill skillIndex)
    {
        var buff = FindBuff(id);
        if (buff != null)
        {
            buff.layer = layer;
            buff.Restart();

        }
        else
        {
            var buffInfo = SingletonObject<Config>.Get().Buff.Find(id);

            if (buffInfo != null)
            {
                // Buffs sharing a group replace each other; group 0 means no group, and only the
                // first match is removed.
                var groupBuff = FindGroupBuff(buffInfo.groupID);
                if (groupBuff != null)
                {
                    RemoveBuff(groupBuff.id);
                }
            }

            _AddBuff(releaser, id, layer, leftTime, skillIndex);
        }

        return true;
    }

    public void RemoveBuff(int id)
    {
        var buff = FindBuff(id);
        if (buff != null)
        {
            buff.OnDestroy();
            mBuffs.Remove(buff);
        }
    }

    public void ChangeBuffLayer(int buffID, int layer)
    {
        var buff = FindBuff(buffID);
        if (buff != null)
        {
            buff.layer = layer;
            buff.Restart();
        }
    }


    public override void OnDestroy()
    {
        base.OnDestroy();

        for (int i = 0; i < mBuffs.Count; ++i)
        {
            var buff = mBuffs[i];
            if (buff != null)
            {
                buff.OnDestroy();
            }
        }

        mBuffs.Clear();
    }

    public void Update()
    {
        // Iterates a copy so a buff's Update may add or remove buffs without breaking the loop.
        foreach (Buff buff in mBuffs.ToArray())
        {
            buff.Update();
        }
    }

    private Buff _AddBuff(Actor releaser, int id, int layer, float leftTime, EActorSkill skillIndex)
    {
        ConfigBuff info = SingletonObject<Config>.Get().Buff.Find(id);
        if (info != null)
        {
            var buff = new Buff();
            buff.gameObject = gameObject;
            buff.releaser = releaser;
            buff.Enter(actor, info, layer, leftTime, skillIndex);
            mBuffs.Add(buff);
            return buff;
        }
        return null;
    }

    /// <summary>
    /// Linear search returning the first buff with this id; AddBuff reuses an existing entry, so
    /// ids stay unique.
    /// </summary>
    private Buff FindBuff(int id)
    {
        for (int i = 0; i < mBuffs.Count; ++i)
        {
            var buff = mBuffs[i];
            if (buff.id == id)
            {
                return buff;
            }
        }

        return null;
    }

    private ConfigBuff FindBuffInfo(int id)
    {
        var buff = FindBuff(id);
        if (buff != null)
        {
            return buff.info;
        }

        return null;
    }

    private Buff FindGroupBuff(int groupID)
    {
        if (groupID == 0)
        {
            return null;
        }

        for (int i = 0; i < mBuffs.Count; ++i)
        {
            var buff = mBuffs[i];
            if (buff.info.groupID == groupID)
            {
                return buff;
            }
        }

        return null;
    }
}
