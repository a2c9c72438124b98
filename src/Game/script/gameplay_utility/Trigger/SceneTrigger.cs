/*
 * Base for scene trigger volumes that react only to the local player's actor. Awake puts the
 * object on the SceneTrigger layer, makes its collider a trigger, and adds a frozen, gravity-free
 * Rigidbody so trigger events fire while the object stays put. Entering and leaving are forwarded
 * to the virtual OnActorEnter and OnActorLeave hooks. Subclasses that override Awake must call
 * base.Awake.
 */
using UnityEngine;

public class SceneTrigger : MonoBehaviour
{
    int mActorLayer;

    public virtual void Awake()
    {
        mActorLayer = LayerMask.NameToLayer("Actor");

        gameObject.layer = LayerMask.NameToLayer("SceneTrigger");

        Collider collider = gameObject.GetComponent<Collider>();
        if (collider != null)
        {
            collider.isTrigger = true;
        }

        Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
        if (rigidbody == null)
        {
            rigidbody = gameObject.AddComponent<Rigidbody>();
        }

        // 锁定坐标不动
        rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        rigidbody.useGravity = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == this.gameObject)
            return;

        Actor actor = other.gameObject.GetComponent<Actor>();
        if (actor != null && actor.isSelf)
        {
            // Entering also starts moving the actor toward the trigger's position before the hook
            // runs.
            actor.motion.StartMove(this.transform.position);
            OnActorEnter(actor);
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Exit ignores other trigger colliders, which enter does not, so only a non-trigger
        // collider ends a stay.
        if (other.isTrigger || other.gameObject == gameObject)
        {
            return;
        }

        Actor actor = other.gameObject.GetComponent<Actor>();
        if (actor != null && actor.isSelf)
        {
            OnActorLeave(actor);
        }
    }

    protected virtual void OnActorEnter(Actor actor)
    {
    }

    protected virtual void OnActorLeave(Actor actor)
    {
    }

}
