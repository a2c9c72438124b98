/*
 * Wanders an actor endlessly. While alive, it walks to a random point within 8 units of the world
 * origin, kept at the actor's own height, and waits until it arrives. It then pauses 3 or 4
 * seconds, since integer Random.Range excludes 5, before picking again.
 */
using System.Collections;
using UnityEngine;

public class ActorNodeMoveAround : ActorSubNode
{
    IEnumerator Start()
    {
        var endOfFrame = new WaitForEndOfFrame();

        while (true)
        {
            if (!actor.isDied)
            {
                var destPoint = Random.insideUnitCircle * 8;
                var targetPos = new Vector3(destPoint.x, actor.GetPos().y, destPoint.y);
                actor.motion.StartMove(targetPos);

                while (actor.motion.IsRunning())
                {
                    yield return endOfFrame;
                }
            }

            yield return new WaitForSeconds(Random.Range(3, 5));
        }
    }
}
