/*
 * Turns contacts of a bullet's collider into bullet callbacks. Obstacle-layer hits report
 * OnCollideWall, and living enemies of the bullet's owner are recorded and reported with a contact
 * point. Subclasses choose trigger or solid contacts and supply that point, and leaving contact
 * removes the actor from the record.
 */
using UnityEngine;

public class BulletCollider : MonoBehaviour
{
    [HideInInspector]
    public Bullet bullet;

    int mActorLayer;
    int mObstacleLayer;

    public virtual bool IsTrigger()
    {
        return true;
    }

    public void Awake()
    {
        mActorLayer = LayerMask.NameToLayer("Actor");
        mObstacleLayer = LayerMask.NameToLayer("RPG_Obstacle");

        gameObject.layer = LayerMask.NameToLayer("Bullet");

        Collider col = gameObject.GetComponent<Collider>();
        if(col != null)
        {
            // The virtual IsTrigger lets each subclass choose trigger or solid contacts.
            col.isTrigger = IsTrigger();
        }

        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
        if (rb == null)
            rb = gameObject.AddComponent<Rigidbody>();
        // The Rigidbody is there for contact events; frozen position and rotation and no gravity
        // keep physics from moving the bullet.
        rb.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
        rb.useGravity = false;
    }

    protected void OnEnter(GameObject other, Vector3 point)
    {
        if (bullet == null)
            return;

        if (other.gameObject.layer == mObstacleLayer)
        {
            bullet.OnCollideWall();
        }
        else if (other.gameObject.layer == mActorLayer)
        {
            Actor actor = other.gameObject.GetComponent<Actor>();            
            if (actor != null && bullet.owner != null)
            {
                // Debug mode lets the bullet hit any actor, allies and dead ones included.
                if ((bullet.owner.IsEnemy(actor) && !actor.isDied) || Constant.debugMode)
                {
                    bullet.AddCollideActor(actor);
                    bullet.OnCollide(actor, point);
                }
            }
        }
    }

    protected void OnExit(GameObject other)
    {
        Actor actor = other.gameObject.GetComponent<Actor>();
        if(actor != null)
        {
            // Unlike entry, removal is not filtered by enemy status.
            bullet.RemoveCollideActor(actor);
        }        
    }
}

class BulletCollisionCollider : BulletCollider
{
    public override bool IsTrigger()
    {
        return false;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == this.gameObject)
            return;
                        
        // Uses the first contact point, or this object's position when none is reported.
        OnEnter(collision.gameObject, collision.contactCount > 0 ? collision.GetContact(0).point : transform.position);        
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject == gameObject)
            return;

        OnExit(collision.gameObject);
    }
}

class BulletTriggerCollider : BulletCollider
{
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == this.gameObject)
            return;

        OnEnter(other.gameObject, transform.position);
    }

    void OnTriggerExit(Collider other)
    {
        // Other trigger colliders are ignored on exit, though not on entry.
        if (other.isTrigger || other.gameObject == this.gameObject)
            return;

        OnExit(other.gameObject);
    }
}
