/*
 * Bullet events whose OnTrigger spawns a prefab under a slot, which falls back to the bullet's
 * transform. The prefab is either fixed or picked at random, and the spawn is set up as a bullet
 * carrying the firing bullet's skill info.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletEvent : BulletComponent
{
    /// <summary>
    /// No-op hook that subclasses override to act when a timeline fires its events.
    /// </summary>
    public virtual void OnTrigger()
    {

    }
}

public class BulletEventLoadPrefab : BulletEvent
{
    public Transform slot;
    public GameObject prefab;

    public override void OnTrigger()
    {
        base.OnTrigger();

        Transform _slot = slot;
        if (_slot == null)
        {
            _slot = mBullet.transform;
        }

        GameObject go = null;
        if(_slot != null)
        {
            go = ResLoader.LoadInstance(prefab, _slot);
        }

        SkillRuntimeInfo srInfo = mBullet.curSkillParameter;
        // Initialization is skipped when there is no skill info or no user, so the instance stays
        // a plain spawned object.
        if(srInfo != null && srInfo.user != null && go != null)
        {
            ResLoader.InitBullet(go, srInfo);
        }        
    }
}

public class BulletEventLoadRandomPrefab : BulletEvent
{
    public Transform slot;
    public List<GameObject> prefabs = new List<GameObject>();

    public System.Random rand = new System.Random();

    public override void OnTrigger()
    {
        base.OnTrigger();
        
        Transform _slot = slot;
        if (_slot == null)
        {
            _slot = mBullet.transform;
        }
        
        GameObject go = null;
        if(prefabs.Count > 0)
        {
            // Next(Count) returns 0 to Count-1, so each prefab is equally likely; an empty list
            // spawns nothing.
            go = prefabs[rand.Next(prefabs.Count)];
        }
        
        GameObject bulletGO = null;
        if (_slot != null && go != null)
        {
            bulletGO = ResLoader.LoadInstance(go, _slot);
        }

        SkillRuntimeInfo srInfo = mBullet.curSkillParameter;
        if (srInfo != null && srInfo.user != null && bulletGO != null)
        {
            ResLoader.InitBullet(bulletGO, srInfo);
        }
    }
}
