/*
 * Switches an NPC's effect objects between two sets. For NPCs with several states, it shows only
 * the effect that matches the current state value.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActorNodeNPCStateEffects : ActorSubNode
{
    // 单状态需要切换显示的特效
    public List<GameObject> activatedEffects = new List<GameObject>();

    public List<GameObject> deactivatedEffects = new List<GameObject>();

    // 多状态需要切换显示的特效
    public List<GameObject> param2_StateEffects = new List<GameObject>();

    void Start()
    {
    }

    /// <summary>
    /// Objects in activatedEffects follow f and objects in deactivatedEffects take the opposite
    /// value; null entries are skipped in every list.
    /// </summary>
    public void SetNPCEffectActive(bool f)
    {
        foreach (var gameObject in activatedEffects)
        {
            if (gameObject != null)
            {
                gameObject.gameObject.SetActive(f);
            }
        }
        foreach (var gameObject in deactivatedEffects)
        {
            if (gameObject != null)
            {
                gameObject.gameObject.SetActive(!f);
            }
        }

        if (actor.npcConfigAttr.HasMultipleState())
        {
            for (int i = 0; i < param2_StateEffects.Count; i++)
            {
                if (param2_StateEffects[i] == null)
                {
                    continue;
                }

                // State values are 1-based. Value 2 shows entry 1 and hides the rest, while value
                // 0, or any value past the list's end, hides them all.
                if (i == (actor.npcStateValue.value - 1))
                {
                    param2_StateEffects[i].gameObject.SetActive(true);
                }
                else
                {
                    param2_StateEffects[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
