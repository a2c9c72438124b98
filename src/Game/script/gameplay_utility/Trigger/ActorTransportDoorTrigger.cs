/*
 * Sits at an actor's position as a jump point. When the local player's actor walks in, it starts
 * that actor's transport cooldown and tells the server which jump point was touched. Awake sets up
 * a stationary trigger collider on the SceneTrigger layer. Init binds the owning actor and must
 * run before touches count.
 */
using UnityEngine;

// 角色落到传送点的处理
public class ActorTransportDoorTrigger : MonoBehaviour
{
    Actor mActor;
    int mActorLayer;
    int mObstacleLayer;

    void Awake()
    {
        mActorLayer = LayerMask.NameToLayer("Actor");
        mObstacleLayer = LayerMask.NameToLayer("RPG_Obstacle");

        gameObject.layer = LayerMask.NameToLayer("SceneTrigger");

        Collider collider = gameObject.GetComponent<Collider>();
        if (collider != null)
        {
            collider.isTrigger = true;
        }

        // Trigger callbacks need a Rigidbody on one of the two colliders, so one is added if
        // missing and frozen so it never moves.
        Rigidbody rigidbody = gameObject.GetComponent<Rigidbody>();
        if (rigidbody == null)
        {
            rigidbody = gameObject.AddComponent<Rigidbody>();
        }

        // 锁定坐标不动
        rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
        rigidbody.useGravity = false;
    }

    public void Init(Actor actor)
    {
        mActor = actor;
        if (mActor != null)
        {
            gameObject.transform.position = mActor.gameObject.transform.position;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (mActor == null)
        {
            return;
        }

        // Only colliders on the Actor layer are considered.
        if (mActorLayer != other.gameObject.layer)
        {
            return;
        }

        Actor trigActor = other.gameObject.GetComponent<Actor>();
        if (trigActor == null)
        {
            return;
        }

        if (trigActor.isDied)
        {
            return;
        }

        // A running cooldown blocks repeat touches until transportCDSeconds drops to zero or
        // below.
        if (trigActor.transportCDSeconds.value > 0)
        {
            return;
        }

        // Only the locally controlled actor reports. The ID sent is the jump point's own actor,
        // not the one that touched it.
        if (trigActor.isSelf)
        {
            trigActor.transportCDSeconds.value = trigActor.transportInterval.value;

            Net.Get().SendCF_PVP_ActorTouchJumpPoint_Cmd(mActor.GetGlobalID());
        }
    }
}
