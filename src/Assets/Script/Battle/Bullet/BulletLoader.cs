/*
 * Spawns one bullet at each configured slot, or at this object when none are set, and hands each
 * bullet the skill's runtime info.
 */
using UnityEngine;

public class BulletLoader : MonoBehaviour
{
    public GameObject bulletPrefab;

    public Transform[] slots;

    public void Load(SkillRuntimeInfo runtimeInfo)
    {
        if (slots.Length > 0)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                LoadBullet(runtimeInfo, slots[i]);
            }
        }
        else
        {
            LoadBullet(runtimeInfo, transform);
        }
    }

    void LoadBullet(SkillRuntimeInfo runtimeInfo, Transform slot)
    {
        GameObject go = ResLoader.LoadInstance(bulletPrefab, slot);
        if (go != null)
        {
            // Detached so the bullet moves on its own rather than with the slot.
            go.transform.parent = null;
            ResLoader.InitBullet(go, runtimeInfo);
        }
    }
}
