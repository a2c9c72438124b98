/*
 * Spawns the prefab at one of the actor model's slots when the event fires.
 */
using UnityEngine;

public class AnimatorEventLoadPrefab : AnimatorEvent
{
    public EActorSlot slot;

    public string slotName;

    public GameObject prefab;

    public override void OnEvent(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (this.prefab != null)
        {
            Transform transform = this.actor.nodeModel.GetSlot(this.slot);
            // A non-empty slotName overrides the enum slot; nothing spawns if the prefab or the
            // resolved slot is missing.
            if (!string.IsNullOrEmpty(this.slotName))
            {
                transform = this.actor.nodeModel.GetSlot(this.slotName);
            }
            if (transform != null)
            {
                ResLoader.LoadInstance(this.prefab, transform);
            }
        }
    }
}
